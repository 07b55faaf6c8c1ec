// Stand-in for UnityEngine's Object and ScriptableObject (Unity is not on this machine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string objectName;
		public virtual string name { get => objectName; set => objectName = value; }

		// A destroyed object converts to false and compares equal to null, as in Unity.
		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) {
			bool an = !a, bn = !b;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();

		public static void Destroy(Object obj, float t = 0) {
			if (obj) Engine.destroys.Add((obj, Engine.now + t));
		}
		public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object FindObjectOfType(Type type) {
			foreach (var go in Engine.objects)
				if (go.activeInHierarchy && go.GetComponent(type) is Component c) return c;
			return null;
		}

		// Deep copy of a GameObject and its children; references that point inside the copied
		// hierarchy are pointed at the copies.
		public static GameObject Instantiate(GameObject original) {
			var map = new Dictionary<Object, Object>();
			var copy = Clone(original, null, map);
			copy.name += "(Clone)";
			copy.transform.localPosition = original.transform.position;
			foreach (var c in map.Values.OfType<Component>().ToList()) Remap(c, map);
			Engine.AwakeTree(copy);
			return copy;
		}

		static GameObject Clone(GameObject src, Transform parent, Dictionary<Object, Object> map) {
			var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			go.activeSelf = src.activeSelf;
			map[src] = go;
			map[src.transform] = go.transform;
			var t = go.transform;
			t.localPosition = src.transform.localPosition;
			t.localScale = src.transform.localScale;
			t.localRotation = src.transform.localRotation;
			t.SetParent(parent, false);
			foreach (var c in src.components.Skip(1)) {
				// MemberwiseClone copies every field and leaves reference values other than
				// Objects and lists or arrays of Objects, such as a List of ints, shared with the
				// original. Unity's Instantiate copies only serialized fields and gives the copy
				// its own.
				var k = (Component)c.MemberwiseClone();
				k.gameObject = go;
				k.awoken = k.started = false;
				go.components.Add(k);
				map[c] = k;
			}
			foreach (var ch in src.transform.children.ToArray()) Clone(ch.gameObject, t, map);
			return go;
		}

		static void Remap(Component c, Dictionary<Object, Object> map) {
			for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					var v = f.GetValue(c);
					if (v is Object o) {
						if (map.TryGetValue(o, out var n)) f.SetValue(c, n);
					} else if (v is Object[] a) {
						var b = (Object[])a.Clone();
						for (int i = 0; i < b.Length; i++)
							if (b[i] is Object x && map.TryGetValue(x, out var n)) b[i] = n;
						f.SetValue(c, b);
					} else if (v is IList l && v.GetType().IsGenericType && typeof(Object).IsAssignableFrom(v.GetType().GetGenericArguments()[0])) {
						var nl = (IList)Activator.CreateInstance(v.GetType());
						foreach (var x in l) nl.Add(x is Object xo && map.TryGetValue(xo, out var n) ? n : x);
						f.SetValue(c, nl);
					}
				}
		}
	}

	public class ScriptableObject : Object {
		public static T CreateInstance<T>() where T : ScriptableObject {
			var o = (T)Activator.CreateInstance(typeof(T), true);
			Fill(o);
			// Only OnEnable is called here; Unity calls Awake and then OnEnable on a new
			// ScriptableObject.
			Engine.Call(o, "OnEnable");
			return o;
		}

		// As Unity's serializer: a serialized field of a [Serializable] class is never null.
		static void Fill(object o) {
			foreach (var f in o.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && f.FieldType.IsClass && f.FieldType.IsDefined(typeof(SerializableAttribute), false) && f.FieldType != typeof(string) && !f.FieldType.IsGenericType) {
					f.SetValue(o, f.GetValue(o) ?? Activator.CreateInstance(f.FieldType, true));
					Fill(f.GetValue(o));
				}
		}
	}
}
