/*
 * Drives the player through SendMessage calls, each ignored when nothing handles it. EnterDoor
 * freezes the player, starts a fixed 1.5-second look at walkTo, then a timed move lasting
 * duration.
 */
using UnityEngine;

[System.Serializable]
public class SS_TeleporterDoor : MonoBehaviour
{
	public GameObject player;
	public Transform walkTo;

	// Call test message
	public void EnterDoor(float duration)
	{
		Freeze(true);
		LookAtTarget(1.5f);
		WalkToTarget (duration);
	}

	public void Freeze(bool state)
	{
		player.SendMessage("FreezeCharacter", state, SendMessageOptions.DontRequireReceiver);
	}

	public void LookAtTarget(float duration)
	{
		player.SendMessage("SetLookTarget", walkTo, SendMessageOptions.DontRequireReceiver);
		player.SendMessage("StartTimedLookat", duration, SendMessageOptions.DontRequireReceiver);
	}

	public void WalkToTarget(float duration)
	{
		player.SendMessage("StartTimedMove", duration, SendMessageOptions.DontRequireReceiver);
	}
}
