// Stand-in for the act-ad plug-in's ActWebView: no browser here, the visibility is kept and logged.
using UnityEngine;

public class ActWebView : MonoBehaviour {
	bool shown;
	public bool visible {
		get { return shown; }
		set { shown = value; Debug.Log("[WebView] ActWebView visible " + value); }
	}
}
