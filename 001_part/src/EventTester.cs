	/*
	 * Invokes the event assigned in the inspector when the space key goes down, or from the
	 * context menu.
	 */
	using UnityEngine;
	

	[System.Serializable]
	public class EventTester : MonoBehaviour {
		public UnityEngine.Events.UnityEvent @event;
	
		public virtual void	Update ()  {
			if (Input.GetKeyDown("space"))
				CallEvent();
		}
	
		[ ContextMenu("Call Event")]
		public virtual void	CallEvent ()  {
			if (@event != null){
				@event.Invoke();
			}
		}
	}
