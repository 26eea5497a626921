/*
 * Every frame turns the object to match Camera.main, either copying its full rotation or, with
 * billboard set, only its heading on the horizontal plane.
 */
using UnityEngine;

[System.Serializable]
public class FastBillboard : MonoBehaviour  
{
	[Tooltip("if false, object is aligned with camera. If false, it can rotate around y axis")]
	public bool billboard;
	
	public virtual void Update ()
	{
		if(!billboard)
		this.transform.rotation = Camera.main.transform.rotation;
		
		if(billboard)
		{
		Vector3 lookDir = Camera.main.transform.forward;
		lookDir.y = 0;
		
		this.transform.rotation = Quaternion.LookRotation(lookDir);
		}
	}
}
