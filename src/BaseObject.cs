using UnityEngine;

/// <summary>
/// Base of objects that move their own transform: caches it in Awake.
/// </summary>
public class BaseObject : MonoBehaviour {
	Transform cachetransform;

	protected virtual void Awake() {
		cachetransform = transform;
	}

	public Vector3 LocalScale {
		get { return cachetransform.localScale; }
		set { cachetransform.localScale = value; }
	}
}
