	/*
	 * Each Update copies the body, root and delta values from this object's Animator into public
	 * fields, converting rotations to Euler angles, where the inspector shows them.
	 */
	using UnityEngine;
	
	[System.Serializable]
	public class ViewRootData : MonoBehaviour {
		public Vector3 bodyPos;
		public Vector3 bodyRot;
		public Vector3 deltaPos;
		public Vector3 deltaRot;
		public Vector3 rootPos;
		public Vector3 rootRot;
		public Vector3 velocity;
		
		public virtual void	Update ()  {
			var anim = (Animator) GetComponent(typeof(Animator));
			bodyPos = anim.bodyPosition;
			bodyRot = anim.bodyRotation.eulerAngles;
			deltaPos = anim.deltaPosition;
			deltaRot = anim.deltaRotation.eulerAngles;
			rootPos = anim.rootPosition;
			rootRot = anim.rootRotation.eulerAngles;
		}
	}
