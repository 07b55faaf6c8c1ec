// Stand-in for the web-view plug-in's WebViewObject: no browser here, pages are recorded and logged as "[WebView] ...".
using System;
using System.Collections.Generic;
using UnityEngine;

public class WebViewObject : MonoBehaviour {
	public static List<string> LoadedURLs = new List<string>();
	public string url;
	public bool visible;
	public int left, top, right, bottom;
	Action<string> callback;

	public void Init(Action<string> cb){ callback = cb; }

	public void LoadURLWithData(string url){
		this.url = url;
		LoadedURLs.Add(url);
		Debug.Log("[WebView] LoadURL " + url);
	}

	public void SetMargins(int left, int top, int right, int bottom){
		this.left = left; this.top = top; this.right = right; this.bottom = bottom;
	}

	public void SetVisibility(bool v){
		visible = v;
		Debug.Log("[WebView] SetVisibility " + v);
	}
}
