// What the menu scenes (Opening, Title, StageSelect, Ghost, GameOver, Result) share: their UI root, the fade sprite,
// and buttons wired as the scenes wire them (NGUI's onClick with its parameter).
using UnityEngine;
using static ScenePlayer.Build;

namespace ScenePlayer {
	// A button's click as its scene sets it: `press NAME OnClick` calls METHOD(ARG) on the target, and only while the
	// button's collider is on, as NGUI's camera clicks only the colliders it hits.
	public class Click : MonoBehaviour {
		public GameObject target;
		public string method, arg;

		void OnClick(){
			if(collider2D.enabled) target.SendMessage(method, arg);
			else Debug.Log("[Click] " + name + " is not live");
		}
	}

	static class Menu {
		// The NGUI root at the screen's centre (the buttons' spots lie around it), and the ad plug-in's manager beside it.
		public static GameObject Root(bool ads = true){
			if(ads) Add<AdManager>(Obj("AdManager"));
			return Obj("UI Root", null, null, Centre.x, Centre.y);
		}

		// The black sprite a scene fades with, opaque and shown at the load.
		public static UISprite Fade(GameObject parent, string name = "FeadOutBG"){
			return Add<UISprite>(Obj(name, parent), "spriteName", "black", "color", Color.black);
		}

		// A button at its own spot that sends method(arg) to target when pressed: `press NAME OnClick`.
		public static GameObject Btn(string name, GameObject parent, GameObject target, string method, string arg = null, bool live = true, bool active = true){
			GameObject go = Button(name, parent, active, live);
			Add<Click>(go, "target", target, "method", method, "arg", arg);
			return go;
		}
	}
}
