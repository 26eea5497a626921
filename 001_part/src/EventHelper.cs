/*
 * Invokes a UnityEvent, returning quietly when the reference is null.
 */
using UnityEngine;
using UnityEngine.Events ;

public static class EventHelper
{
	public static void CallEvent(UnityEvent e)
	{
		if(e == null)
			return;
		e.Invoke();
	}
}
