/*
 * Passes an animation-end callback on to the assigned GM_St11.
 */
using UnityEngine;


public class CameraMove : MonoBehaviour
{
	[SerializeField]
	private GM_St11	GM;
	
	public void AnimationEnd()
	{
		GM.AnimationEnd();
	}
}
