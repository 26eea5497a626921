/*
 * Sends one set message to the shared MessageQueuePlayer, either at start or when an object on the
 * player layers stays in this trigger. hasBeenActivated stops the trigger from sending again, and
 * mute blocks only the trigger path.
 */
using System.Collections.Generic;
using UnityEngine;

public class TextDisplayTriggerB : MonoBehaviour
{
	public bool mute;
	public LayerMask playerMask;
	public bool hasBeenActivated;
	private MessageQueuePlayer messageQueue;
	
	public bool activateOnAwake;
	
	[Tooltip("Message that gets sent to the message queue")]
	public MessageQueueObject message = new MessageQueueObject();

	private List<MessageQueueObject> messageList = new List<MessageQueueObject>();

	private void Start ()
	{
		messageQueue = MessageQueuePlayer.instance;
		if (activateOnAwake)
		{
			hasBeenActivated = true;
			Activate();
		}
	}

	public void OnTriggerStay (Collider other)
	{
		if (!mute)
		{
			// The layer test shifts 1 left by the collider's layer, so layer 8 gives bit 256, and
			// checks that bit against the mask. The null check skips contacts while no queue was
			// found.
			if (messageQueue != null && !hasBeenActivated && ((1 << other.gameObject.layer) & playerMask.value) > 0)
			{
				hasBeenActivated = true;
				Activate();
			}
		}
	}

	public void Activate ()
	{
		messageQueue.AddMessage(message);
	}
}
