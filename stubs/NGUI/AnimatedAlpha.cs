// Stand-in for NGUI's AnimatedAlpha (state only).
using UnityEngine;

public class AnimatedAlpha : MonoBehaviour {
	public float alpha = 1f;
}
