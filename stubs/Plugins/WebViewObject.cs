// Stand-in for the web-view plug-in's WebViewObject: no browser here, pages and visibility are logged as "[WebView] ...".
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour {
	// No page runs here, so the page's messages never come.
	public void Init(Action<string> cb){}

	public void LoadURLWithData(string url){ Debug.Log("[WebView] LoadURL " + url); }

	public void SetMargins(int left, int top, int right, int bottom){}

	public void SetVisibility(bool v){ Debug.Log("[WebView] SetVisibility " + v); }
}
