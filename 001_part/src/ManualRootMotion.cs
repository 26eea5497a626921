	using UnityEngine;
	

	[System.Serializable]
	public class ManualRootMotion : MonoBehaviour {
		public Transform rootObject;
		public Vector3 rootDelta;
		public Vector3 currentPos;
		public Vector3 previousPos;
		public Vector3 rootTargetPosition;
		
		public virtual void	Start ()  {
		}
		
		/// <summary>
		/// Records the object's movement since the previous Update and a position one delta behind
		/// it.
		/// </summary>
		public virtual void	Update ()  {
			   // save the current position of the object
			   previousPos = currentPos;
			
			   // update its new position
			   currentPos = rootObject.position;
			
			   // find difference between both position  
			   rootDelta = currentPos - previousPos;   
			
		       // subtract delta position from root position              
			   rootTargetPosition = rootObject.position - rootDelta;  
		}
		
		public virtual void	LateUpdate ()  {
		}
	}
