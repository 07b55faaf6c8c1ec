// Stand-in for the ad plug-in's AdManager (a scene places it): no ads here, each request is logged as "[Ad] ...".
using UnityEngine;

public class AdManager : MonoBehaviour {
	public void BannerShow(string key){ Debug.Log("[Ad] BannerShow " + key); }
	public void BannerHide(string key){ Debug.Log("[Ad] BannerHide " + key); }
	public void RectangleShow(string key){ Debug.Log("[Ad] RectangleShow " + key); }
	public void RectangleHide(string key){ Debug.Log("[Ad] RectangleHide " + key); }
	public void InterstitialShow(){ Debug.Log("[Ad] InterstitialShow"); }
	public void MoreAppShow(){ Debug.Log("[Ad] MoreAppShow"); }
}
