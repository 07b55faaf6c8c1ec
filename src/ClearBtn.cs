/*
 * Forwards a button press to the GM_Base singleton's ClearBtnPush, doing nothing when no instance
 * exists.
 */
using UnityEngine;


//-------------------------------------------------------------
// @brief 	決定ボタン
//-------------------------------------------------------------

public class ClearBtn : MonoBehaviour
{
	public void ClearBtnPush()
	{
		if( Singleton<GM_Base>.Instance != null)
		{
			Singleton<GM_Base>.Instance.ClearBtnPush();
		}
	}
}
