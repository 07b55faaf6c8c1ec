// Stand-in for the video-ad SDK's Unity plug-in (APUnityPlugin, APUnityPluginSetting): no SDK here, each call is logged as "[VideoAd] ...".
using System;
using System.Collections.Generic;
using UnityEngine;

public class APUnityPluginSetting {
	public const string iOSVideoAdAppkey = "iOSVideoAdAppkey";
	public const string AndroidVideoAdAppKey = "AndroidVideoAdAppKey";
	public const string iOSVideoAdTriggerKey = "iOSVideoAdTriggerKey";
	public const string AndroidVideoAdTriggerKey = "AndroidVideoAdTriggerKey";
	public const string iOSVideoAdCreativeId = "iOSVideoAdCreativeId";
	public const string AndroidVideoAdCreativeId = "AndroidVideoAdCreativeId";
	public const string iOSVideoAdUserId = "iOSVideoAdUserId";
	public const string AndroidVideoAdUserId = "AndroidVideoAdUserId";
	public const string iOSVideoAdSecretKey = "iOSVideoAdSecretKey";
	public const string AndroidVideoAdSecretKey = "AndroidVideoAdSecretKey";
	public const string callbackInitVideoAdObject = "callbackInitVideoAdObject";
	public const string callbackPrepareAdDelegateObject = "callbackPrepareAdDelegateObject";
	public const string callbackLoadTriggerObject = "callbackLoadTriggerObject";
	public const string callbackOnTriggerClickObject = "callbackOnTriggerClickObject";
	public const string isReceiveEndcardEventNotification = "isReceiveEndcardEventNotification";

	Dictionary<string, object> param = new Dictionary<string, object>();
	public void setParam(string key, object value){ param[key] = value; }
	public string Get(string key){ object v; return param.TryGetValue(key, out v) ? v + "" : ""; }
}

public static class APUnityPlugin {
	static int users;

	public static void InitVideoAdd(APUnityPluginSetting setting, Action success, Action<string> failure){
		Debug.Log("[VideoAd] InitVideoAdd");
		Answer(success);
	}

	public static void PrepareAdDelegate(APUnityPluginSetting setting, Action success, Action<string> failure){
		Debug.Log("[VideoAd] PrepareAdDelegate");
		Answer(success);
	}

	public static void LoadTrigger(APUnityPluginSetting setting, Action<string> success, Action<string> failure){
		string key = setting.Get(APUnityPluginSetting.AndroidVideoAdTriggerKey);
		Debug.Log("[VideoAd] LoadTrigger " + key);
		Answer(() => success("TriggerUrl=&TriggerKey=" + key + "&CreativeId=1"));
	}

	// A played video: success with the reward, then the end card closes.
	public static void OnTriggerClick(APUnityPluginSetting setting, Action<string> success, Action<string> failure, Action endcardClose, Action<string> endcardFailure){
		string user = setting.Get(APUnityPluginSetting.AndroidVideoAdUserId);
		Debug.Log("[VideoAd] OnTriggerClick " + setting.Get(APUnityPluginSetting.AndroidVideoAdTriggerKey) + " " + user);
		Answer(() => { success("RewardAmount=1&RewardUnit=point&USERID=" + user); endcardClose(); });
	}

	// "a=1&b=2" into a dictionary.
	public static Dictionary<string, string> parseObjectToDictionary(string text){
		Dictionary<string, string> d = new Dictionary<string, string>();
		foreach (string pair in text.Split('&')) {
			int i = pair.IndexOf('=');
			if (i > 0) d[pair.Substring(0, i)] = pair.Substring(i + 1);
		}
		return d;
	}

	public static string getTriggerUrl(Dictionary<string, string> d){ return Value(d, "TriggerUrl"); }
	public static string getTriggerKey(Dictionary<string, string> d){ return Value(d, "TriggerKey"); }
	public static string getCreativeId(Dictionary<string, string> d){ return Value(d, "CreativeId"); }

	// Counted, not random, so the game's random rolls stay repeatable.
	public static string CreateRegisteredUserId(int length){
		return (++users).ToString().PadLeft(length, '0');
	}

	static string Value(Dictionary<string, string> d, string key){
		string v;
		return d.TryGetValue(key, out v) ? v : "";
	}

	// Each call is answered with success on the next frame, as the real SDK's messages come back after the call returns.
	static void Answer(Action answer){
		new GameObject("APUnityPlugin answer").AddComponent<APUnityPluginAnswer>().answer = answer;
	}
}

// Runs one answer in its first Update, then goes away.
public class APUnityPluginAnswer : MonoBehaviour {
	public Action answer;

	void Update(){
		Action a = answer;
		answer = null;
		Destroy(gameObject);
		if (a != null) a();
	}
}
