/*
 * Applies gravity's magnitude as an acceleration along any chosen direction, and turns an object
 * partway so that its up axis meets a given normal.
 */
using System;
using UnityEngine;

[Serializable]
public class GravityController
{
    public virtual void ApplyGravity (Transform obj,Vector3 dir)
    {
        obj.GetComponent <Rigidbody>().AddForce(dir * Physics.gravity.magnitude ,ForceMode.Acceleration);
    }
	
	public virtual void OrientToNormal (Transform obj, Vector3 normal, float speed)
	{
		Quaternion rotateTo = Quaternion.FromToRotation(obj.up,normal) * obj.rotation;
		obj.rotation = Quaternion.Lerp (obj.rotation,rotateTo,speed);
	}
}
