using UnityEngine;

/// <summary>
/// Gives one shared instance of T: the first active component of that type, found on first use
/// and kept until it is destroyed. Null when there is none, so callers test for null.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	static T instance;

	public static T Instance {
		get {
			// A destroyed instance compares equal to null, so the next scene's one is found again.
			if(instance == null)
				instance = (T)FindObjectOfType(typeof(T));
			return instance;
		}
	}
}
