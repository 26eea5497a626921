/*
 * Forwards this object's enable and disable callbacks to UnityEvents set in the inspector. Enable
 * and Disable are public, so the same events can also be fired by hand.
 */
using UnityEngine;
using UnityEngine.Events;

public class EnableEvents : MonoBehaviour
{
	/// <summary>
	/// When set, enabling or disabling the object fires nothing, and only direct calls to Enable or
	/// Disable run the events.
	/// </summary>
	public bool ignoreOnEnable;
	public UnityEvent onEnable = new UnityEvent();
	public UnityEvent onDisable = new UnityEvent();

	private void OnEnable ()
	{
		if (!ignoreOnEnable)
		{
			Enable();
		}
	}

	private void OnDisable ()
	{
		if (!ignoreOnEnable)
		{
			Disable();
		}
	}

	public void Enable ()
	{
		if (onEnable != null)
		{
			onEnable.Invoke();
		}
	}

	public void Disable ()
	{
		if (onDisable != null)
		{
			onDisable.Invoke();
		}
	}
}
