	/*
	 * Component whose Start and Update are both empty, so it does nothing at runtime.
	 */
	using UnityEngine;
	
	[System.Serializable]
	public class RMTest2 : MonoBehaviour {
		
		public virtual void	Start () {}
		
		public virtual void	Update () {}
	}
