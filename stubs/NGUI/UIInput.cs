// Stand-in for NGUI's UIInput (state only: the typed text arrives through the scripts' own methods).
using UnityEngine;

public class UIInput : MonoBehaviour {
	public string value = "";
}
