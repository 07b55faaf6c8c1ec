// Stand-in for UnityEngine's Component, Behaviour, MonoBehaviour and Transform (Unity is not on this machine).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Component : Object {
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);

		public Collider2D collider2D => GetComponent<Collider2D>();
		public Collider collider => GetComponent<Collider>();
	}

	public class Behaviour : Component {
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		// Finds the method by name (private too), as Unity does.
		public Coroutine StartCoroutine(string methodName, object value = null) {
			var m = Engine.Method(GetType(), methodName, value != null);
			if (m == null) {
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Engine.Invoke(this, m, value) is IEnumerator e ? Engine.StartCoroutine(this, e) : null;
		}
		// Only stops that very enumerator: a new call of the method is another one and stops nothing.
		public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutines(r => ReferenceEquals(r.owner, this) && r.routine == routine);
		public void StopAllCoroutines() => Engine.StopCoroutines(r => ReferenceEquals(r.owner, this));
	}

	// No rotation or scale math: position is the parent's position plus localPosition.
	public class Transform : Component, IEnumerable {
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 position {
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}
		public Transform parent { get => parentTransform; set => SetParent(value); }
		public void SetParent(Transform newParent, bool worldPositionStays = true) {
			var pos = position;
			parentTransform?.children.Remove(this);
			parentTransform = newParent;
			newParent?.children.Add(this);
			if (worldPositionStays) position = pos;
		}
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);
		// Children, inactive ones too.
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
	}
}
