/*
 * Groups the stick and two buttons that one character reads.
 */
using UnityEngine;

[System.Serializable]
public class CM_StandardCharacterInput
{
	public CM_VirtualStick movementStick;
	public CM_VirtualButton jumpButton;
	public CM_VirtualButton attackButton;
}
