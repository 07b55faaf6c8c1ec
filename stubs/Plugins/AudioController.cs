// Stand-in for the audio plug-in's AudioController: no sound here, each request is logged as "[Sound] ...".
using System.Collections.Generic;
using UnityEngine;

public class AudioCategory {
	public float Volume = 1f;
}

public static class AudioController {
	static Dictionary<string, AudioCategory> categories = new Dictionary<string, AudioCategory>();

	public static void Play(string name){ Debug.Log("[Sound] Play " + name); }
	public static void Stop(string name){ Debug.Log("[Sound] Stop " + name); }

	public static AudioCategory GetCategory(string name){
		if (!categories.ContainsKey(name)) categories[name] = new AudioCategory();
		return categories[name];
	}
}
