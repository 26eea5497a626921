/*
 * Casts the owner's CapsuleCollider shape along a direction, either as a capsule, as a sphere or
 * as a rigidbody sweep, and caches the resulting hit. It also caches whether that hit lies closer
 * than isHitDistance, the slide vector along the struck surface and the angle to it. Each Send
 * method runs one Detect method and then derives the other fields from the same hit, so callers
 * read the fields after a Send.
 */
using System;
using UnityEngine;

[Serializable]
public class BasicSensor
{
	public RaycastHit	hitInfo;
	public Vector3		slideVector; //direction + reflection of raycast relative to normal
	public float		slideMagnitude;
	public float		distance;
	public float		isHitDistance;
	public bool			isHit;
	public float		hitAngle;
	public LayerMask	mask;

	public virtual void SendCapsuleCast (Transform transform, Vector3 dir, float minDist)
	{
		hitInfo =  	DetectObstacleCapsule	(transform,dir);
		slideVector = 	SlopeVector				(hitInfo,dir);
		slideMagnitude = slideVector.magnitude;
		distance = hitInfo.distance;
		// The result is 180 minus the angle between dir and the normal. Casting down onto flat
		// ground gives 0; casting down onto a 30-degree slope gives 180 - 150 = 30, so for a
		// downward cast this is the floor's incline.
		hitAngle = Vector3.Angle(dir,hitInfo.normal) - 180f;
		hitAngle *= -1;
	}
	
	public virtual void SendSphereCast (Transform transform, Vector3 dir, float minDist)
	{
		hitInfo =  	DetectObstacleSphere	(transform,dir);
		slideVector = 	SlopeVector				(hitInfo,dir);
		slideMagnitude = slideVector.magnitude;
		distance = hitInfo.distance;
		hitAngle = Vector3.Angle(dir,hitInfo.normal) - 180f;
		hitAngle *= -1;
	}
	
	public virtual RaycastHit DetectObstacleCapsule (Transform transform, Vector3 dir)
	{
		CapsuleCollider myCol = transform.GetComponent <CapsuleCollider> ();
		RaycastHit hit = new RaycastHit ();
		// These are the centres of the capsule's end spheres. With height 2 and radius 0.5, p1 and
		// p2 sit 0.5 above and 0.5 below the centre along the object's up.
		Vector3 p1 = transform.position + transform.up * (myCol.height / 2 - myCol.radius);
		Vector3 p2 = transform.position + transform.up * (-myCol.height / 2 + myCol.radius);
		// The cast uses 95% of the collider radius and has unlimited length; the range limit comes
		// only from the isHitDistance test below.
		bool hitObject = Physics.CapsuleCast (p1,p2,myCol.radius * 0.95f,dir,out hit,Mathf.Infinity ,mask);
		
		isHit = hitObject && hit.distance < isHitDistance;
		return hit;
	}
	
	public virtual RaycastHit DetectObstacleSphere (Transform transform, Vector3 dir)
	{
		CapsuleCollider myCol = transform.GetComponent <CapsuleCollider> ();
		RaycastHit hit = new RaycastHit ();
		bool hitObject = Physics.SphereCast (transform.position,myCol.radius * 0.95f,dir,out hit, Mathf.Infinity,mask);
		
		isHit = hitObject && hit.distance < isHitDistance;
		return hit;
	}
	
	public virtual Vector3 SlopeVector (RaycastHit hit, Vector3 dir)
	{
		// Reflect(d, n) + d equals 2d - 2(d·n)n, which is twice dir's part along the surface. It
		// is zero for a head-on hit.
		var reflectVec = Vector3.Reflect (dir,hit.normal);
		return reflectVec + dir;
	}
	
	public virtual void SendRBSweep (Rigidbody rb, Vector3 dir)
	{
		hitInfo =  	DetectObstacleRBSweep	(rb ,dir, isHitDistance);
		slideVector = 	SlopeVector				(hitInfo,dir);
		slideMagnitude = slideVector.magnitude;
		distance = hitInfo.distance;
		hitAngle = Vector3.Angle(dir,hitInfo.normal) - 180f;
		hitAngle *= -1;
	}
	
	public virtual RaycastHit DetectObstacleRBSweep (Rigidbody rb, Vector3 dir, float dist)
	{
		RaycastHit hit = new RaycastHit ();
		RaycastHit[] hits = rb.SweepTestAll(dir);
		
		foreach (RaycastHit h in hits)
			if (hit.collider == null || h.distance < hit.distance) hit = h;
		isHit = hit.collider != null && hit.distance < isHitDistance;
		return hit;
	}
}
