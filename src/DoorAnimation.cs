/*
 * Relays door close and open animation ends to GM by SendMessage.
 */
using UnityEngine;

public class DoorAnimation : MonoBehaviour
{
	[SerializeField]
	private GameObject GM;
	
	public void DoorCloseEnd()
	{
		GM.SendMessage("DoorCloseEnd");
	}
	public void DoorOpenEnd()
	{
		GM.SendMessage("DoorOpenEnd");
	}
}
