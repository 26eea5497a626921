	/*
	 * Drives a door through its Animator and toggles two object lists along with it. Start snaps
	 * to defaultState through the Remain Open or Remain Closed states, while OpenDoor and
	 * CloseDoor play the Open or Close animations. Each of these state names must exist in the
	 * controller.
	 */
	using UnityEngine;
	
	[System.Serializable]
	public class SafetyDoorControl : MonoBehaviour {
        
        public bool defaultState = true;

		public Animator doorAnimator;
		[ Tooltip ("When mission is complete, these objects become enabled") ]
		public GameObject[] objectsToEnable;
		[ Tooltip ("When mission is complete, these objects become disabled") ]
		public GameObject[] objectsToDisable;
		
        public virtual void Start () {
            SetDoorState(defaultState);
		}

        public virtual void ActivateDoor(bool state) {
            PlayDoorAnimation(state);
            ActivateObjects(state);
            }

        [ ContextMenu ("OpenDoor")]
        public virtual void OpenDoor () {
            ActivateDoor (true);
		}

        [ ContextMenu ("CloseDoor")]
        public virtual void CloseDoor() {
            ActivateDoor (false);
		}

		public virtual void SetDoorState(bool state){
			if (state){
				doorAnimator.Play("Remain Open");	
				ActivateObjects (state);
			}	
			
			if (!state){
				doorAnimator.Play("Remain Closed");
				ActivateObjects (state);
			}
		}

		void	PlayDoorAnimation (bool state)  {
			if (state) {
				doorAnimator.Play("Open");
			}
			if (!state) {
				doorAnimator.Play("Close");
			}
		}
		
		/// <summary>
		/// Open activates objectsToEnable and deactivates objectsToDisable, and closed does the
		/// reverse, so the two lists always flip together.
		/// </summary>
		void	ActivateObjects (bool state)  {
			foreach (GameObject o in objectsToEnable) {
				o.SetActive (state);
			}
			foreach (GameObject o in objectsToDisable) {
				o.SetActive (!state);
			}
		}
		}
