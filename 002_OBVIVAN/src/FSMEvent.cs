/*
 * Treats the time this object is active as a state: enabling it fires the enter event, each frame
 * while active fires the update event, and disabling fires the exit event.
 */
using UnityEngine;
using UnityEngine.Events;

public class FSMEvent : MonoBehaviour
{
	public UnityEvent onStateEnter;
	public UnityEvent onStateUpdate;
	public UnityEvent onStateExit;

	/// <summary>
	/// These hooks are public, so calling them directly also fires the events and the log lines.
	/// </summary>
	public void OnEnable ()
	{
		if (onStateEnter != null)
		{
			onStateEnter.Invoke();
			Debug.Log("Entered state");
		}
	}

	public void Update ()
	{
		if (onStateUpdate != null)
		{
			onStateUpdate.Invoke();
		}
	}

	public void OnDisable ()
	{
		if (onStateExit != null)
		{
			onStateExit.Invoke();
			Debug.Log("Exited state");
		}
	}
}
