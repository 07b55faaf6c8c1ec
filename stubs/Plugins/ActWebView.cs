// Stand-in for the act-ad plug-in's ActWebView: no browser here, each visibility change is logged.
using UnityEngine;

public class ActWebView : MonoBehaviour {
	public bool visible {
		set { Debug.Log("[WebView] ActWebView visible " + value); }
	}
}
