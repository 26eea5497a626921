	/*
	 * Places this object relative to targetRoot. Start runs the combined placement, and each
	 * placement can also be run from the context menu.
	 */
	using UnityEngine;

	[System.Serializable]
	public class RootMotionTest : MonoBehaviour {
		public Transform targetRoot;
		public Animator targetAnimator;
		
		public Transform thisRoot;
		public Animator thisAnimator;
		
		public virtual void	Start ()  {
		Full();	
		}
		[ ContextMenu ("Parent to Root")]
		public virtual void	ParentToRoot ()  {
			Transform thisTransform = (Transform) GetComponent(typeof(Transform));
			thisTransform.parent = targetRoot;
		}
		
		[ ContextMenu ("Teleport to Root")]
		public virtual void	TeleportToRoot ()  {
			Transform thisTransform = (Transform) GetComponent(typeof(Transform));
			thisTransform.position = targetRoot.position;
			thisTransform.rotation = targetRoot.rotation;
		}
		
		[ ContextMenu ("Combined")]
		public virtual void	Full ()  {
			Transform thisTransform = (Transform) GetComponent(typeof(Transform));
			// Subtracts thisRoot's local offset so that thisRoot lands on targetRoot, if it is a
			// direct child without rotation or scale: a target at (5,0,2) with a local offset of
			// (0,1,0) puts this object at (5,-1,2).
			thisTransform.position = (targetRoot.position - thisRoot.localPosition);
			thisTransform.eulerAngles = (targetRoot.eulerAngles - thisRoot.localEulerAngles);
		}
		
		[ ContextMenu ("Combined 2")]
		public virtual void	Full2 ()  {
			Transform thisTransform = (Transform) GetComponent(typeof(Transform));
			thisTransform.position = (targetRoot.position - thisRoot.localPosition);
		}
  	}
