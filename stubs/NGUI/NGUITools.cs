// Stand-in for NGUI's NGUITools (AddChild only).
using UnityEngine;

public static class NGUITools {
	// A deep copy of prefab under parent, at its origin with scale one, on the parent's layer (as NGUI does).
	public static GameObject AddChild(GameObject parent, GameObject prefab){
		GameObject go = Object.Instantiate(prefab);
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
		return go;
	}
}
