// The player's commands: a finger on an object, an NGUI button press, game time passing, and a look at the screen.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

namespace ScenePlayer {
	public static class Commands {
		const string Usage = "commands: tap NAME | press NAME METHOD [ARG] | wait SECONDS | look  (names with spaces in quotes)";

		// Runs one command line and returns what it prints ("" for nothing).
		public static string Run(string line){
			List<string> w = Words(line);
			if(w.Count == 0) return "";
			switch(w[0]){
				case "tap" when w.Count == 2: return Tap(w[1]);
				case "press" when w.Count == 3 || w.Count == 4: return Press(w[1], w[2], w.Count == 4 ? w[3] : null);
				case "wait" when w.Count == 2 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float s):
					Engine.Run(s);
					return "";
				case "look" when w.Count == 1: return Look();
			}
			return Usage;
		}

		// Words split at spaces; "quoted words" stay one.
		static List<string> Words(string line){
			List<string> words = new List<string>();
			StringBuilder word = null;
			bool quoted = false;
			foreach(char c in line.Trim() + " "){
				if(c == '"') { quoted = !quoted; word ??= new StringBuilder(); }
				else if(c == ' ' && !quoted){ if(word != null) words.Add(word.ToString()); word = null; }
				else (word ??= new StringBuilder()).Append(c);
			}
			return words;
		}

		// The button goes down for a frame and up for a frame at the object's place (the camera maps one to one),
		// so InputEventTrigger sees a press there; then two more frames run.
		static string Tap(string name){
			GameObject go = GameObject.Find(name);
			if(go == null) return "no active object " + name;
			Vector3 p = go.transform.position;
			if(!OnScreen(p)) return name + " is not on the screen";
			Engine.SetMouse(p, true);
			Engine.Frame();
			Engine.SetMouse(p, false);
			for(int i = 0; i < 3; i++) Engine.Frame();
			return "";
		}

		// An NGUI button's message to its target; the engine turns ARG into the method's parameter type. Then a frame runs.
		static string Press(string name, string method, string arg){
			GameObject go = GameObject.Find(name);
			if(go == null) return "no active object " + name;
			go.SendMessage(method, arg);
			Engine.Frame();
			return "";
		}

		static bool OnScreen(Vector3 p) => p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;

		// The screen: scene, labels and UI sprites, open close-ups, item boxes (* marked), room sprites shown, what can be tapped and pressed.
		static string Look(){
			List<string> lines = new List<string> { "scene " + Application.loadedLevelName };
			NGUI_Toolbar_T toolT = Object.FindObjectOfType<NGUI_Toolbar_T>();
			HashSet<GameObject> boxes = toolT == null ? new HashSet<GameObject>()
				: toolT.UseItemBox.Concat(toolT.ItemBox).Select(s => s.gameObject).ToHashSet();
			List<string> shown = new List<string>(), taps = new List<string>(), buttons = new List<string>();
			foreach(GameObject go in Engine.AllObjects.Where(o => o.activeInHierarchy)){
				foreach(UILabel l in go.GetComponents<UILabel>().Where(l => l.enabled && l.text != ""))
					lines.Add(go.name + ": " + l.text);
				foreach(UISprite s in go.GetComponents<UISprite>().Where(s => s.enabled && !string.IsNullOrEmpty(s.spriteName) && !boxes.Contains(go)))
					lines.Add(go.name + " = " + s.spriteName);
				if(go.GetComponent<GimmicGroup>() != null || go.GetComponent<GimmicItemGroup>() != null)
					foreach(Transform t in go.transform)
						if(t.gameObject.activeSelf) lines.Add("close-up " + t.name);
				SpriteRenderer r = go.GetComponent<SpriteRenderer>();
				if(r != null && r.enabled && r.color.a > 0 && OnScreen(go.transform.position)) shown.Add(go.name);
				Collider2D c = go.collider2D;
				if(c != null && c.enabled && OnScreen(go.transform.position))
					(go.GetComponent<GimmicEventBase>() != null ? taps : buttons).Add(go.name.Contains(' ') ? "\"" + go.name + "\"" : go.name);
			}
			if(toolT != null)
				lines.Add("items " + string.Join(" ", toolT.ItemBox.Select((s, i) => (s.enabled ? s.spriteName : "-") + (toolT.UseItemBox[i].spriteName == "item_box_on" ? "*" : ""))));
			lines.Add("shown " + string.Join(" ", shown));
			lines.Add("tap " + string.Join(" ", taps));
			lines.Add("buttons " + string.Join(" ", buttons));
			return string.Join("\n", lines);
		}
	}
}
