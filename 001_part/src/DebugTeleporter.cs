	/*
	 * Moves a subject to one point in a list and steps through the list with the vertical D-pad
	 * while activated. Start fills the list from this object's direct children, adding them after
	 * any points set in the inspector.
	 */
	using System.Collections.Generic;
	using UnityEngine;

	[System.Serializable]
	public class DebugTeleporter : MonoBehaviour {
		
		public bool activated = false;
		
		public Transform subject;
		
		public List<Transform> teleportPoints = new List<Transform>();
		public int currentPoint;
		
		float lastStickValue;
		float currentStickValue;
		
		bool stickPressed;
		
		public bool teleportOnStart;
		
		public virtual void Start () {
			if (subject == null) { 
				var player = GameObject.FindWithTag("Player"); 
				if (player != null) subject = player.transform;
			}
			
			foreach (Transform t in transform){
				teleportPoints.Add(t);
			}
			
			if (teleportOnStart == false) currentPoint = 0;
			if (teleportOnStart == true) Teleport();
		}
		
		public virtual void Update () {
			if (activated){
				AnalyzeAxis();
				// Each press moves one step: up adds one, down subtracts one, and the index wraps,
				// so with three points, going up from 2 returns to 0.
				if (stickPressed && activated == true && teleportPoints.Count > 0){
					if (Input.GetAxis("1 D-Pad Y") > 0){
					currentPoint += 1;
					}
					if (Input.GetAxis("1 D-Pad Y") < 0){
					currentPoint -= 1;
					}
					if (currentPoint > teleportPoints.Count-1){
					currentPoint = 0;
					}
					if (currentPoint < 0){
					currentPoint = teleportPoints.Count-1;
					}
					currentPoint =  Mathf.Clamp(currentPoint, 0, teleportPoints.Count -1 );
					Teleport();
				}
			}
		}
		
		public virtual void AnalyzeAxis () {
			currentStickValue = Mathf.Abs(Input.GetAxis("1 D-Pad Y"));
			// This is true only on the frame the axis leaves zero, so holding the D-pad does not
			// repeat steps.
			stickPressed  = ( currentStickValue > 0) && ( lastStickValue == 0 );
			lastStickValue = currentStickValue ;
		}
		
		public virtual void Teleport () {
			subject.position = teleportPoints[currentPoint].position;
		}
	}
