/*
 * An animator state behaviour that fires numbered events on the EventList sitting on the
 * Animator's object. It can fire one when the state is entered, one on every frame while it runs,
 * and one when it is left. Each hook finds and caches the EventList on its first call, then plays
 * its own event number only when that hook's flag is set.
 */
using UnityEngine;

public class EventListSMB : StateMachineBehaviour
{
	public bool callOnStateEnter;
	public int enterEventNumber;

	public bool callOnStateUpdate;
	public int updateEventNumber;

	public bool callOnStateExit;
	public int exitEventNumber;

	/// <summary>
	/// Cached on first use, and any of the three hooks may fill it, whichever Unity calls first.
	/// </summary>
	private EventList eventList;
	
	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (eventList == null)
		{
			eventList = animator.GetComponent<EventList>();
		}

		if (callOnStateEnter)
		{
			eventList.PlayEvent(enterEventNumber);
		}
	}

	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (eventList == null)
		{
			eventList = animator.GetComponent<EventList>();
		}

		// This runs on every frame the state is active, so the chosen event fires over and over,
		// not once.
		if (callOnStateUpdate)
		{
			eventList.PlayEvent(updateEventNumber);
		}
	}

	public override void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (eventList == null)
		{
			eventList = animator.GetComponent<EventList>();
		}

		if (callOnStateExit)
		{
			eventList.PlayEvent(exitEventNumber);
		}
	}
}
