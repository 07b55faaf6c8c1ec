// Stand-in for UnityEngine's GameObject (Unity is not on this machine).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		public Transform transform { get; }
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf { get; internal set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public GameObject gameObject => this;

		public GameObject(string name = "New Game Object") {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		// Deactivating stops the coroutines of the objects that went inactive; activating wakes
		// components that never had Awake (not while a scene is being built).
		public void SetActive(bool value) {
			if (activeSelf == value) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was && !activeInHierarchy) Engine.StopCoroutines(r => !r.owner.gameObject.activeInHierarchy);
			if (!was) Engine.AwakeTree(this);
		}

		public T GetComponent<T>() {
			foreach (var c in components) if (c is T t) return t;
			return default;
		}
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		// The object and its active descendants.
		public T[] GetComponentsInChildren<T>() {
			var list = new List<T>();
			Collect(list);
			return list.ToArray();
		}
		void Collect<T>(List<T> list) {
			if (!activeInHierarchy) return;
			list.AddRange(components.OfType<T>());
			foreach (var t in transform.children) t.gameObject.Collect(list);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type) {
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (!Engine.building && activeInHierarchy) Engine.Awaken(c);
			return c;
		}

		// Lookups see active objects only.
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

		// Calls the method on every script of the object; an inactive object gets nothing, a destroyed one throws as in Unity.
		public void SendMessage(string methodName, object value = null) {
			if (!this) throw new NullReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (var c in components.ToArray()) {
				var m = c is MonoBehaviour ? Engine.Method(c.GetType(), methodName, value != null) : null;
				if (m == null) continue;
				received = true;
				// A method returning IEnumerator runs as a coroutine, as in Unity.
				if (Engine.Invoke(c, m, value) is System.Collections.IEnumerator e) ((MonoBehaviour)c).StartCoroutine(e);
			}
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public Collider2D collider2D => GetComponent<Collider2D>();
		public Collider collider => GetComponent<Collider>();
		public Renderer renderer => GetComponent<Renderer>();
	}
}
