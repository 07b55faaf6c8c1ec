/*
 * Moves this object once, in Start, to the world position of Btn.
 */
using UnityEngine;


//-------------------------------------------------------------
// @brief 	広告ボタンが出ないところのダミーボタンの座標を決定ボタンの座標と同じにする
//-------------------------------------------------------------

public class DummyBtnPos : MonoBehaviour
{
	[SerializeField]
	private GameObject	Btn;
	
	private void Start()
	{
		// Copied once, so later moves of Btn are not followed.
		gameObject.transform.position = Btn.transform.position;
	}
}
