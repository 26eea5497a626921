/*
 * Reparents the object under parentObject once at Start, keeping its world pose, then each frame
 * copies orientToTarget's world rotation when one is set.
 */
using UnityEngine;

[System.Serializable]
public class ParentToBone : MonoBehaviour  
{
	
	public GameObject parentObject;
	[Tooltip("object will orient its rotation to match whatever object is in the slot. Does nothing if empty")]
	public Transform orientToTarget;
	
	public virtual void Start (){
	
		if(parentObject)
		this.transform.parent = parentObject.transform; 
	}
		
	public virtual void Update ()
	{
		if(orientToTarget)
		this.transform.rotation = orientToTarget.rotation;
	}
}
