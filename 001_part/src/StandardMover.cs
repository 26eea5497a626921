/*
 * Velocity and rotation helpers for rigidbody characters, plus the default stats they are tuned
 * with. Most movement methods blend the current velocity toward a target by accel × deltaTime and
 * turn the change into the object's local space. They then zero the axes they leave alone and add
 * the rest back, so separate calls can steer separate local axes without cancelling each other.
 * Root-motion methods instead turn an animation delta into a velocity. Each easing call moves only
 * part of the way, so these methods work by being called repeatedly.
 */
using System;
using UnityEngine;

[Serializable]
public class StandardMoverStats
{
	//Stats
	public float moveSpeed;
	public float moveAcceleration;
	public float rotateSpeed;
	public float jumpSpeed;	
	public float maxIncline;

	/// <summary>
	/// These defaults apply to new instances; values serialized in the Inspector replace them.
	/// </summary>
	public StandardMoverStats()
	{
		moveSpeed =	20.0f;
		moveAcceleration = 10.0f;
		rotateSpeed = 20.0f;
		jumpSpeed = 20.0f;	
		maxIncline = 46.0f;
	}
}


[Serializable]
public class StandardMover
{

	
	//ROOTMOTION
	public virtual void RootMotionXZ(Rigidbody obj,Vector3 deltaPos, float accel)
	{
		// Computes the velocity that covers deltaPos in one frame: 0.1 units over 0.02 s gives 5
		// units/s. World Y keeps the current velocity, so gravity still acts.
		Vector3 vel = deltaPos / Time.deltaTime;
		vel.y = obj.velocity.y;
		obj.velocity = vel;
	}

	public virtual void RootMotionY(Rigidbody obj,Vector3 deltaPos, float accel)
	{
		// Mirrors RootMotionXZ: only world Y comes from the delta, and world X and Z keep the
		// current velocity.
		Vector3 vel = deltaPos / Time.deltaTime;
		vel.x = obj.velocity.x;
		vel.z = obj.velocity.z;
		obj.velocity = vel;
	}
	
	public virtual void RootMotionFull(Rigidbody obj,Vector3 deltaPos, float accel)
	{
		Vector3 vel = deltaPos / Time.deltaTime;
		// Every axis is replaced, including any vertical speed from gravity.
		obj.velocity = vel;
	}
	//1. To be used to apply momentum + smoothing.(overrides similar axis)
	
	public virtual void RBMoveX(Rigidbody obj,Vector3 dir, float accel)
	{
		// At accel 10 and deltaTime 0.02, a is 0.2, so each call closes a fifth of the gap to dir.
		// Lerp clamps a to 1, so large values snap straight to dir.
		float a  = accel * Time.deltaTime;
		var dirvec = new Vector3(dir.x,dir.y,dir.z);
		// Only the change is computed, then masked to local X, so velocity on the other local axes
		// is untouched.
		Vector3 acc = Vector3.Lerp (obj.velocity,dirvec,a) - obj.velocity;
        acc = obj.GetComponent <Transform>().InverseTransformDirection (acc);
        acc.y = 0;
        acc.z = 0;
        acc = obj.GetComponent <Transform>().TransformDirection (acc);
        obj.velocity = obj.velocity + new Vector3(acc.x,acc.y,acc.z);
	}
	
	public virtual void RBMoveY(Rigidbody obj,Vector3 dir, float accel)
	{
		// Uses the same blend as RBMoveX but keeps only the local-Y change.
		float a  = accel * Time.deltaTime;
        var dirvec = new Vector3(dir.x, dir.y, dir.z);
        Vector3 acc = Vector3.Lerp (obj.velocity,dirvec, a) - obj.velocity;
        acc = obj.GetComponent <Transform>().InverseTransformDirection (acc);
        acc.x = 0;
        acc.z = 0;
        acc = obj.GetComponent <Transform>().TransformDirection (acc);
        obj.velocity = obj.velocity + new Vector3(acc.x,acc.y,acc.z);
    }
	
	public virtual void RBMoveZ(Rigidbody obj,Vector3 dir, float accel)
	{
		// Uses the same blend as RBMoveX but keeps only the local-Z change.
		float a  = accel * Time.deltaTime;
        var dirvec = new Vector3(dir.x, dir.y, dir.z);
        Vector3 acc = Vector3.Lerp (obj.velocity,dirvec, a) - obj.velocity;
        acc = obj.GetComponent <Transform>().InverseTransformDirection (acc);
        acc.x = 0;
        acc.y = 0;
        acc = obj.GetComponent <Transform>().TransformDirection (acc);
        obj.velocity = obj.velocity + new Vector3(acc.x,acc.y,acc.z);
    }
	
	//fullmove
	public virtual void RBMoveFull(Rigidbody obj,Vector3 dir, float accel)
	{
		float a  = accel * Time.deltaTime;
        var dirvec = new Vector3(dir.x, dir.y, dir.z);
        Vector3 acc = Vector3.Lerp (obj.velocity,dirvec, a) - obj.velocity;
        acc = obj.GetComponent <Transform>().InverseTransformDirection (acc);
        // A negative local-Y change is clamped to zero. Falling at -5 toward a target Y of 0 with
        // a = 0.2 still adds +1, but upward speed is never reduced.
        acc.y = Mathf.Clamp(acc.y,0,Mathf.Infinity);
        acc = obj.GetComponent <Transform>().TransformDirection (acc);
        obj.velocity = obj.velocity + new Vector3(acc.x,acc.y,acc.z);
    }
	
	//2. adds velocity to an axis, additive.
	
	public virtual void RBMoveXAdd(Rigidbody obj,Vector3 dir, float accel)
	{
		Vector3 pvel = obj.GetComponent <Transform>().InverseTransformDirection (obj.velocity);
		float a  = accel * Time.deltaTime;
		var dirvec = new Vector3(dir.x,dir.y,dir.z);
		// Gives the same result as RBMoveX: only the local-X share of the blended change is added.
		Vector3 acc = Vector3.Lerp (obj.velocity,dirvec,a) - obj.velocity;
		acc = obj.GetComponent <Transform>().InverseTransformDirection (acc);
        acc.y = 0;
        acc.z = 0;
        acc = obj.GetComponent <Transform>().TransformDirection (acc);
        obj.velocity = obj.velocity + new Vector3(acc.x,acc.y,acc.z);
    }
	
	public virtual void RBMoveYAdd(Rigidbody obj,Vector3 dir, float accel)
	{
		float a  = accel * Time.deltaTime;
        var dirvec = new Vector3(dir.x, dir.y, dir.z);
        Vector3 acc = Vector3.Lerp (obj.velocity,dirvec, a) - obj.velocity;
        acc = obj.GetComponent <Transform>().InverseTransformDirection (acc);
        acc.x = 0;
        acc.z = 0;
        acc = obj.GetComponent <Transform>().TransformDirection (acc);
        obj.velocity = obj.velocity + new Vector3(acc.x,acc.y,acc.z);
    }
	
	public virtual void RBMoveZAdd(Rigidbody obj,Vector3 dir, float accel)
	{
		float a  = accel * Time.deltaTime;
        var dirvec = new Vector3(dir.x, dir.y, dir.z);
        Vector3 acc = Vector3.Lerp (obj.velocity,dirvec, a) - obj.velocity;
        acc = obj.GetComponent <Transform>().InverseTransformDirection (acc);
        acc.x = 0;
        acc.y = 0;
        acc = obj.GetComponent <Transform>().TransformDirection (acc);
        obj.velocity = obj.velocity + new Vector3(acc.x,acc.y,acc.z);
    }
	
	//3. Rotation
	
	public virtual void RotateAroundAxis(Transform obj,Vector3 axis,float degrees,float accel)
	{
		float a = accel * Time.deltaTime;
		// The extra turn multiplies on the right, so it is about the object's local axis. Because
		// the target stays degrees ahead on every call, repeated calls keep the object turning.
		Quaternion rot = Quaternion.AngleAxis(degrees,axis);
		Quaternion dir = obj.rotation * rot;
		obj.rotation	 = Quaternion.Lerp(obj.rotation,dir,a);	
	}
	
	public virtual void MovePlanar(Rigidbody obj,Vector3 dir, float speed, float accel)
    {
        // Scales the direction into a target velocity: a unit direction at speed 20 targets 20
        // units/s.
        RBMoveFull(obj, dir * speed, accel);
    }

	public virtual void MovePlanarAdditive(Rigidbody obj,Vector3 dir,float speed, float accel)
	{
        var velocity = dir * speed;
        // X is applied first, so the Z call blends from the velocity X just updated. Vertical
        // velocity is not touched.
        RBMoveXAdd(obj, velocity, accel);
        RBMoveZAdd(obj, velocity, accel);
    }

	//AutoRotate // takes direction by transform and current objects up vector, like search parameters for flat surfaces

	public virtual void AutoRotate(Transform obj,Transform direction,Vector3 upNorm,float rotSpeed,Quaternion stickAngle)
	{
		Quaternion rot = new Quaternion();
		// The two crosses reduce to f - (f·up)up, which is direction's forward flattened into the
		// plane of obj.up. The result is zero if that forward is parallel to up.
		Vector3 upVec = Vector3.Cross(obj.up, -direction.forward);
		Vector3 dir = Vector3.Cross(obj.up, upVec);
		Vector3 normDir = dir.normalized;
		
		rot = Quaternion.LookRotation (normDir,obj.up);
        		
        // stickAngle multiplies on the right, so it turns the heading about local up; identity
        // keeps the flat heading unchanged.
        RotateToTarget (obj, rot * stickAngle, rotSpeed); //controller correction
    }
	  
	//Old
	
	public virtual void RBJump(Rigidbody obj,Vector3 dir,float accel)
	{
		// accel is the Lerp fraction itself, not scaled by deltaTime, so 1 or more sets local-Y
		// velocity straight to dir's local Y.
		float a  = accel;
		
		var dirvec = new Vector3(dir.x,dir.y,dir.z);
		Vector3 acc = Vector3.Lerp (obj.velocity,dirvec,a) - obj.velocity;
        acc = obj.GetComponent <Transform>().InverseTransformDirection (acc);
        acc.x = 0;
        acc.z = 0;
        acc = obj.GetComponent <Transform>().TransformDirection (acc);
        obj.velocity = obj.velocity + new Vector3(acc.x,acc.y,acc.z);
	}
	public virtual void RBJump2(Rigidbody obj,Vector3 dir,float accel)
	{
		float a  = accel;
		
		// Gives the same result as RBJump.
		var dirvec = new Vector3(dir.x,dir.y,dir.z) * 1.0f;
		Vector3 acc = Vector3.Lerp (obj.velocity,dirvec,a) - obj.velocity;
        acc = obj.GetComponent <Transform>().InverseTransformDirection (acc);
        acc.x = 0;
        acc.z = 0;
        acc = obj.GetComponent <Transform>().TransformDirection (acc);
        obj.velocity = obj.velocity + new Vector3(acc.x,acc.y,acc.z);
	}

	public virtual void RBJump3(Rigidbody obj,Vector3 dir,float accel)
	{
		Vector3 vel = obj.velocity;
		Vector3 acc = obj.GetComponent <Transform>().InverseTransformDirection (vel);
        // Local Y is replaced by dir's length whatever dir points at, so it is never negative;
        // local X and Z are kept.
        acc.y = dir.magnitude;
        acc = obj.GetComponent <Transform>().TransformDirection (acc);
        obj.velocity =  acc;
	}

	public virtual void RBJump4(Rigidbody obj,Vector3 dir,float accel)
	{
		Vector3 vel = obj.velocity;
		Vector3 acc = obj.GetComponent <Transform>().InverseTransformDirection (vel);
        // Only the Y of local velocity plus dir is added on top. Moving up at 2 with dir (0,5,0)
        // ends at 2 + 7 = 9.
        acc = acc + dir;
        acc.x = 0;
        acc.z = 0;
        acc = obj.GetComponent <Transform>().TransformDirection (acc);
        obj.velocity = obj.velocity + new Vector3(acc.x,acc.y,acc.z);
    }

	public virtual void RBJump5(Rigidbody obj,Vector3 dir,float accel)
	{
		Vector3 vel = obj.velocity;
		Vector3 acc = obj.GetComponent <Transform>().InverseTransformDirection (vel);
        acc = acc + dir;
        acc.x = 0;
        acc.z = 0;
        acc = obj.GetComponent <Transform>().TransformDirection (acc);
        // Velocity is set outright to dir read in local space, so dir (0,5,0) on an upright object
        // gives (0,5,0) and drops horizontal speed.
        obj.velocity = obj.GetComponent<Transform>().TransformDirection(dir);
    }

	public virtual void Jump(Rigidbody obj,Vector3 dir)
	{
		// Lerp clamps 50 to 1, so local vertical velocity becomes dir's local Y exactly (20 for
		// jumpSpeed 20 along up). Horizontal velocity is kept.
		RBJump2(obj,dir,50f);
	}
	
	public virtual void VectorMoveInDirection(ref Vector3 obj,Vector3 dir,float accel)
	{
		float a  = accel * Time.deltaTime;
		
		var dirvec = new Vector3(dir.x,dir.y,dir.z);
		// For a between 0 and 1 this equals obj + dir × a; Lerp clamps a to 1.
		obj = Vector3.Lerp (obj,obj + dirvec,a);	
	}
	
	public virtual void VectorMoveToPosition (Transform obj, Vector3 pos, float accel)
	{
		float a = accel * Time.deltaTime;
		// Each call closes accel × deltaTime of the remaining distance, so the position approaches
		// pos and reaches it only when that fraction reaches 1.
		obj.position = Vector3.Lerp (obj.position, pos, a);
	}
	
	public virtual void RotateToTarget (Transform obj, Quaternion target, float speed)
	{
		float a = speed * Time.deltaTime;
		// Each call covers speed × deltaTime of the remaining rotation, which at speed 20 and 60
		// fps is a third; the fraction is clamped to 0–1.
		obj.rotation = Quaternion.Lerp (obj.rotation, target, a);
	}
}
