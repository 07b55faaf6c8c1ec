// Stand-in for NGUI's NGUITools (AddChild only).
using UnityEngine;

public static class NGUITools {
	// A deep copy of prefab under parent, keeping the prefab's local position and scale, on the parent's layer.
	public static GameObject AddChild(GameObject parent, GameObject prefab){
		GameObject go = Object.Instantiate(prefab);
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = prefab.transform.localPosition;
		t.localScale = prefab.transform.localScale;
		go.layer = parent.layer;
		return go;
	}
}
