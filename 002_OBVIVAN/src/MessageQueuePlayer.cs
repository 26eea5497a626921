/*
 * Shows queued messages one at a time through TextDisplayUIController. Each message waits its
 * start delay, then shows its text asset's text, or its plain text when there is no asset, for its
 * duration. It then closes and waits its end delay. AddMessage starts the playing coroutine only
 * when none is running, and each Awake makes its object the static instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MessageQueuePlayer : MonoBehaviour
{
	public static MessageQueuePlayer instance;

	private Queue<MessageQueueObject> messages = new Queue<MessageQueueObject>();
	private bool playing;

	private void Awake ()
	{
		instance = this;
	}

	public void AddMessage (MessageQueueObject message)
	{
		messages.Enqueue(message);
		if (!playing)
		{
			StartCoroutine(PlayMessages());
		}
	}

	private IEnumerator PlayMessages ()
	{
		playing = true;
		while (messages.Count > 0)
		{
			MessageQueueObject m = messages.Dequeue();
			yield return new WaitForSeconds(m.startDelay);
			TextDisplayUIController.instance.SetText(m.messageAsset != null ? m.messageAsset.text : m.messageText);
			TextDisplayUIController.instance.Open();
			yield return new WaitForSeconds(m.duration);
			TextDisplayUIController.instance.Close();
			yield return new WaitForSeconds(m.endDelay);
		}
		playing = false;
	}
}
