// Stand-in for NGUI's UIAnchor (state only: pixelOffset is a field, as in NGUI).
using UnityEngine;

public class UIAnchor : MonoBehaviour {
	public Vector2 pixelOffset;
}
