/*
 * A serializable message entry: its text, an optional MessageText asset, and a start delay, a
 * display duration and an end delay in seconds.
 */
using UnityEngine;

[System.Serializable]
public class MessageQueueObject
{
	[Tooltip("If this asset is present, it will override the message")]
	public MessageText messageAsset;
	[TextArea (5, 3)]
	public string messageText;
	public float startDelay = 1f;
	public float duration = 5f;
	public float endDelay = 1f;

	public MessageQueueObject ()
	{
	}

	/// <summary>
	/// This constructor leaves startDelay at its default of 1 and messageAsset unset.
	/// </summary>
	public MessageQueueObject (string newMessage, float newDuration, float newEndDelay)
	{
		messageText = newMessage;
		duration = newDuration;
		endDelay = newEndDelay;
	}
}
