// Helpers every scene builder uses: objects, components with their serialized fields (set as Unity's loader
// would), tappable objects and buttons, each at its own spot.
using System;
using System.Reflection;
using UnityEngine;

namespace ScenePlayer {
	public static class Build {
		// Tappable objects are on this layer; InputEventTrigger.taplayers holds it. Buttons are on the UI layer.
		public const int TapLayer = 8, UILayer = 5;
		// The screen's centre: the current room, the close-ups and the toolbars sit around it.
		public static readonly Vector3 Centre = new Vector3(320, 568, 0);
		// White at alpha 0: where the scripts' fade-ins start.
		public static readonly Color Unseen = new Color(1, 1, 1, 0);
		static int spots;

		// Called before each scene is built, so the spots start again.
		internal static void Reset(){ spots = 0; }

		public static GameObject Obj(string name, GameObject parent = null, string tag = null, float x = 0, float y = 0, bool active = true){
			GameObject go = new GameObject(name);
			if(parent != null) go.transform.SetParent(parent.transform, false);
			go.transform.localPosition = new Vector3(x, y, 0);
			if(tag != null) go.tag = tag;
			if(!active) go.SetActive(false);
			return go;
		}

		// Adds the component and sets its fields or properties, private [SerializeField] ones too: name, value, name, value...
		public static T Add<T>(GameObject go, params object[] fieldNameValuePairs) where T : Component {
			T c = go.AddComponent<T>();
			for(int i = 0; i < fieldNameValuePairs.Length; i += 2) Set(c, (string)fieldNameValuePairs[i], fieldNameValuePairs[i + 1]);
			return c;
		}

		public static void Set(object target, string field, object value){
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for(Type t = target.GetType(); t != null; t = t.BaseType){
				FieldInfo f = t.GetField(field, all);
				if(f != null){ f.SetValue(target, Fit(value, f.FieldType)); return; }
				PropertyInfo p = t.GetProperty(field, all);
				if(p != null){ p.SetValue(target, Fit(value, p.PropertyType)); return; }
			}
			throw new ArgumentException(target.GetType().Name + " has no field " + field);
		}

		// As in the Inspector: an object given for a component field gives its component, and arrays go element by element.
		static object Fit(object value, Type type){
			if(value == null || type.IsInstanceOfType(value)) return value;
			if(value is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
			if(value is Component c && type == typeof(GameObject)) return c.gameObject;
			if(type.IsArray && value is Array a){
				Array r = Array.CreateInstance(type.GetElementType(), a.Length);
				for(int i = 0; i < a.Length; i++) r.SetValue(Fit(a.GetValue(i), type.GetElementType()), i);
				return r;
			}
			return Convert.ChangeType(value, type);
		}

		// A tappable object at its own spot under parent, on the tap layer, with a BoxCollider2D (enabled or not).
		public static GameObject Tappable(string name, GameObject parent, bool collider = true, bool active = true){
			int k = spots++;
			GameObject go = Obj(name, parent, null, -300 + k % 31 * 20, -540 + k / 31 * 20, active);
			go.layer = TapLayer;
			Add<BoxCollider2D>(go, "size", new Vector2(10, 10), "enabled", collider);
			return go;
		}

		// A stage event (GimmicEventBase): the GM gives it its DownEvent; with upObj, a tap also opens that close-up.
		public static GimmicEventBase Event(string name, GameObject parent, GameObject upObj = null, bool collider = true, bool active = true){
			return Add<GimmicEventBase>(Tappable(name, parent, collider, active), "UpObj", upObj);
		}

		// An event that is also a sprite (shown or not); with upObj, a tap also opens that close-up.
		public static SpriteRenderer SpriteEvent(string name, GameObject parent, GameObject upObj = null, bool shown = true, bool collider = true){
			return Add<SpriteRenderer>(Event(name, parent, upObj, collider).gameObject, "enabled", shown);
		}

		// An NGUI button: its own spot, a collider (on or off) on the UI layer. The player presses it with `press`.
		public static GameObject Button(string name, GameObject parent, bool active = true, bool collider = true){
			GameObject go = Tappable(name, parent, collider, active);
			go.layer = UILayer;
			return go;
		}

		public static SpriteRenderer Sprite(string name, GameObject parent, bool enabled = true, bool active = true){
			return Add<SpriteRenderer>(Obj(name, parent, active: active), "enabled", enabled);
		}

		public static UISprite UiSprite(string name, GameObject parent, string spriteName = null, bool active = true){
			return Add<UISprite>(Obj(name, parent, active: active), "spriteName", spriteName);
		}

		public static UILabel Label(string name, GameObject parent, string text = "", bool active = true){
			return Add<UILabel>(Obj(name, parent, active: active), "text", text);
		}
	}
}
