/*
 * A simple state machine in which each state owns a GameObject that is active only while that
 * state is current. On enable, every state is exited, which turns all targets off, and then the
 * default state is entered. Each frame the current state adds to its elapsed time. SetState, by
 * index or by name, exits the current state and enters the new one, and does nothing when the
 * target is already current.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectFSM : MonoBehaviour
{
	public int defaultState;

	public ObjectState currentState = new ObjectState();

 	public List<ObjectState> allStates = new List<ObjectState>();

 	private void Start ()
 	{
 	}

	private void OnEnable ()
	{
		Initialize();
	}

	private void Update ()
	{
		UpdateCurrentState();
	}

 	public void Initialize ()
 	{
 		// Exiting every state first leaves only the default state's object active, whatever the
 		// scene started with.
 		foreach (ObjectState state in allStates)
 		{
 			state.OnStateExit();
 		}
 		// If defaultState is out of range, GetState returns null and the enter call throws.
 		currentState = GetState(defaultState);
 		currentState.OnStateEnter();
 	}

 	public void UpdateCurrentState ()
 	{
 		currentState.OnStateUpdate();
 	}

 	public void SetState (int a)
 	{
 		// States are compared by reference, so picking the current state again neither exits nor
 		// re-enters it, and elapsedTime keeps counting. An index out of range throws.
 		if (currentState != allStates[a])
 		{
 			currentState.OnStateExit();
 			currentState = allStates[a];
 			currentState.OnStateEnter();
 		}
 	}

 	public void SetState (string a)
 	{
 		ObjectState next = GetState(a);
 		// An unknown name gives null, and the call is ignored.
 		if (currentState != next && next != null)
 		{
 			currentState.OnStateExit();
 			ObjectState newState = new ObjectState();
 			// Finds the first state with this name, the same entry that GetState returned.
 			for (int i = 0; i < allStates.Count; i++)
		 	{
		 		if (a == allStates[i].stateName)
		 		{
		 			newState = allStates[i];
		 			break;
		 		}
		 	} 
 			currentState = newState;
 			currentState.OnStateEnter();
 		}
 	}

 	public ObjectState GetState (int a)
 	{
 		ObjectState returnState = null;

 		// Only the upper bound is checked, so a negative index throws.
 		if (a < allStates.Count)
 		{
 			returnState = allStates[a]; 
 		}

 		return returnState;
 	}

 	public ObjectState GetState (string a)
 	{
 		ObjectState returnState = null;

 		for (int i = 0; i < allStates.Count; i++)
 		{
 			// Names must match exactly, case included, and with duplicate names the first one
 			// wins.
 			if (a == allStates[i].stateName)
 			{
 				returnState = allStates[i];
 				break;
 			}
 		}

 		return returnState;
 	}
}

/// <summary>
/// Data for one state, with virtual hooks that subclasses can override.
/// </summary>
[System.Serializable]
public class ObjectState
{
	public string stateName;
	public GameObject targetObject;
	/// <summary>
	/// Seconds spent in the state, reset to 0 on both enter and exit.
	/// </summary>
	public float elapsedTime;

	public virtual void OnStateEnter ()
	{
		targetObject.SetActive(true);
		elapsedTime = 0f;
		Debug.Log("Entered State: " + stateName);
	}

	public virtual void OnStateExit ()
	{
		targetObject.SetActive(false);
		elapsedTime = 0f;
		Debug.Log("Exited State: " + stateName);
	}

	public virtual void OnStateUpdate ()
	{
		elapsedTime += Time.deltaTime;
	}
}

public class ObjectTransition
{
	public int fromState;
	public int toState;
	public bool condition;

	public virtual void EvaluateCondition()
	{
	}
}
