/*
 * Tracks a list of named on/off tasks and fires a completion event once every task is true.
 * Setting a task by index fires that task's own event, then checks the whole list again.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using System;

[Serializable]
public class EventTask
{
	public string name;
	public bool state;

	public BoolEvent onSetEvent;

	public void SetState(bool a)
	{
		state = a;
		//Execute event
		if (onSetEvent != null)
		{
			onSetEvent.Invoke(a);
		}
	}
		
}

public class MultiActivator : MonoBehaviour
{
	public bool state;

	public UnityEvent onComplete;

	public List<EventTask> tasks = new List<EventTask>();

	/// <summary>
	/// Calling this directly forces completion whatever the tasks hold.
	/// </summary>
	public void IsComplete ()
	{
		state = true;
		//Do Event
		if (onComplete != null)
		{
			onComplete.Invoke();
		}
	}

	public void SetTaskTrue (int a)
	{
		tasks[a].SetState(true);
		EvaluateTasks();
	}

	public void SetTaskFalse (int a)
	{
		tasks[a].SetState(false);
		EvaluateTasks();
	}

	public void EvaluateTasks ()
	{
		// Once state is true, later task changes, even setting one false, neither fire the event
		// again nor undo it.
		if (!state)
		{
			// An empty task list counts as complete on the first check.
			bool allComplete = true;
			for (int i = 0; i < tasks.Count; i++)
			{

				if (!tasks[i].state)
				{
					allComplete = false;
				}
			}

			if (allComplete)
			{
				IsComplete();
			}
		}
	}
}
