/*
 * Positions and rotates a camera rig Transform relative to an agent on every call. FollowTarget
 * snaps the rig onto the agent, adds local offsets, then adds a world-space lead taken from the
 * agent's Rigidbody velocity. OrientCamToPlayer2D rebuilds the rotation from agent.up, orbits the
 * rig around the agent by offsetOrbit, then applies fixed rotation offsets. velocityOffset and
 * offsetOrbit persist between calls.
 */
using UnityEngine;

[System.Serializable]
public class CameraShake
{
	public Vector3 pos;
	public Vector3 rot;
}

[System.Serializable]
public class CameraRigSidescroller
{
	public Vector3 offsetPos;

	public Vector3 camShakePos;
	
	public Vector3 velocityOffset;
	public Vector3 velocityOffsetTarget;
	public float velocityMult = 3.0f;
	
	[Tooltip ("Is rotation offset in world space or local? World will make rotation always look at fixed direction regardless of orientation")]
	public Space rotationSpace;
	public Vector3 offsetRot;
	public Vector3 offsetOrbit;
	
	public GravityController gControl;
	
	public virtual void FollowTarget ( Transform target , Transform agent )
	{
		//Main Parent Bind, Binds to the player Agent's Transform. Handles Position Only
		//Bind position
		target.position = agent.position;
		
		//Add a positional offset, and cam shake position offset
		target.Translate(offsetPos, Space.Self);
		target.Translate(camShakePos, Space.Self);
		
		Rigidbody rb = agent.GetComponent(typeof(Rigidbody)) as Rigidbody;
		
		if(rb != null)
		{
		// The lead target is velocity times velocityMult, clamped. velocityOffset moves a
		// deltaTime fraction of the gap toward it each call, so at 60 fps it closes about 1/60 of
		// the gap per frame.
		velocityOffsetTarget = rb.velocity * velocityMult;
		velocityOffsetTarget = ClampVelocityOffset(velocityOffsetTarget);
		velocityOffset = Vector3.Lerp(velocityOffset, velocityOffsetTarget, 1.0f * Time.deltaTime);
		target.Translate(velocityOffset, Space.World);
		}
	}	
	
	public virtual Vector3 ClampVelocityOffset ( Vector3 v )
	{
	float max = 3.0f;
	
	// Each axis is clamped to ±3 before y is scaled to a quarter. For example, velocity y of −10
	// with velocityMult 3 gives −30, which clamps to −3 and then becomes −0.75.
	v.x = Mathf.Clamp(v.x, -max, max );
	v.y = Mathf.Clamp(v.y, -max, max );
	v.z = Mathf.Clamp(v.z, -max, max );
	
	v.x = v.x * 1.0f;
	v.y = v.y * 0.25f;
	
	return v;
	}
	
	public virtual void OrientCamToPlayer2D ( Transform target, Transform agent, Vector3 newOffsetRot )
	{
		//Offset Rotation Bind, Offsets rotation. Rotates with Gravity Normals Only
		//Make Camera Rotation With Player Agent
		Quaternion newRot = Quaternion.LookRotation (agent.up, -Vector3.forward) * Quaternion.AngleAxis(90,Vector3.right);
		// Rotation is rebuilt from agent.up on every call, so orbit and offset rotations from
		// earlier calls do not accumulate.
		target.rotation = newRot;
		
		//Clamp Offset
		offsetOrbit.x = ClampAngle(offsetOrbit.x,-10, 60);
		offsetOrbit.y = ClampAngle(offsetOrbit.y,-60, 60);
		
		//Rotate Local 
		target.RotateAround(agent.position, target.up, offsetOrbit.y);
		target.RotateAround(agent.position, target.right, offsetOrbit.x);
		
		//Offset
		target.Rotate(offsetRot, rotationSpace);
		target.Rotate(newOffsetRot, rotationSpace);
	}
	
	public virtual float ClampAngle ( float angle , float min , float max )
	{
	// Only one extra turn beyond ±360 is unwrapped before clamping. For example, 370 becomes 10,
	// which then falls inside the range.
	if (angle < -360)
	angle += 360;
	if (angle > 360)
	angle -= 360;
	return Mathf.Clamp (angle, min, max);
	}

}
