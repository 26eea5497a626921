/*
 * Holds a numbered list of UnityEvents so other code, such as animator state behaviours, can fire
 * one by its index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class EventList : MonoBehaviour
{
	public List<UnityEvent> allEvents = new List<UnityEvent>(); 

	/// <summary>
	/// An index outside the list throws; the null check covers only empty slots.
	/// </summary>
	public void PlayEvent (int a)
	{
		if (allEvents[a] != null)
		{
			allEvents[a].Invoke();
			Debug.Log("Played Event " + a.ToString());
		}
	}
}
