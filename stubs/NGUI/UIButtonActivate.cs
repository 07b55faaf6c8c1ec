// Stand-in for NGUI's UIButtonActivate: a click shows the target (the menu's how-to-play button opens the tutorial pages).
using UnityEngine;

public class UIButtonActivate : MonoBehaviour {
	public GameObject target;

	void OnClick(){ if(target != null) target.SetActive(true); }
}
