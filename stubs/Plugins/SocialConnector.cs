// Stand-in for the social-sharing plug-in's SocialConnector: no share sheet here, each share is logged as "[Social] ...".
using UnityEngine;

public static class SocialConnector {
	public static void Share(string text, string url, string textureUrl){
		Debug.Log("[Social] Share " + text + " " + url + " " + textureUrl);
	}
}
