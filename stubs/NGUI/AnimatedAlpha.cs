// Stand-in for NGUI's AnimatedAlpha (the survey pages only look it up).
using UnityEngine;

public class AnimatedAlpha : MonoBehaviour {
}
