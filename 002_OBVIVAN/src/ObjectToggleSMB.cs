using UnityEngine;

/// <summary>
/// Keeps stateObjects[objectNumber] active while this animator state runs.
/// </summary>
public class ObjectToggleSMB : StateMachineBehaviour
{
	public int objectNumber;
	
	private ObjectToggler toggler;

	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// Cached here only, so exit depends on an earlier entry having found the toggler.
		if (toggler == null)
		{
			toggler = animator.GetComponent<ObjectToggler>();
		}
		toggler.EnableObject(objectNumber);
	}

	//OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		
	}

	// OnStateExit is called when a transition ends and the state machine finishes evaluating this state
	public override void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		toggler.DisableObject(objectNumber);
	}
}
