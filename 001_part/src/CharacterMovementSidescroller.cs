/*
 * Drives a rigidbody character from a stick tilt. Two sensors probe for a wall ahead and for the
 * floor below, and their cached results choose how StandardMover applies velocity. UpdateDetection
 * should run before MoveForward and FaceDirection each step, because those read the sensors' last
 * hits. Moving, turning and jumping do nothing while active is false.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class CharacterMovementSidescroller
{
    public StandardMover mover;

    public StandardMoverStats moveStats;
    [Tooltip("Use this to enable/disable player movement. Mainly for scripted events like cutscenes.")]
		public bool active;

    //Raycasting
    public BasicSensor wallRaycast;

    public BasicSensor floorRaycast;

    public virtual void UpdateDetection(Transform transform)
    {
        // This is the floor normal from the previous floor cast, because the floor is cast again
        // only after the wall probe.
        var fn = floorRaycast.hitInfo.normal;

        var sideAxis = Vector3.Cross(fn, -transform.forward);
        // fdir equals forward minus its part along the floor normal, which is forward laid onto
        // the floor plane. It is zero before any floor hit exists.
        var fdir = Vector3.Cross(fn, sideAxis);
        wallRaycast.SendCapsuleCast(transform, fdir, wallRaycast.isHitDistance);
        floorRaycast.SendSphereCast(transform, -transform.up, floorRaycast.isHitDistance);
    }

    //Character Controller methods
    public virtual void MoveForward(float stickTilt, Transform transform)
    {
        Vector3 dir = new Vector3();
        Rigidbody rb = transform.GetComponent<Rigidbody>();
        Vector3 forwardFacingVector = transform.forward * stickTilt;
        bool isMoving = stickTilt > 0.1f;
        if (active && rb != null)
            {
                if (isMoving || !isMoving)
                {			
                    if (!wallRaycast.isHit)
                    {
                        dir = forwardFacingVector;
                        // If the character is grounded on a floor of 60 degrees or steeper, no
                        // branch applies and it gets no move input on this call.
                        if (floorRaycast.isHit && floorRaycast.hitAngle < 60f) //moves parallel to surface when grounded and not steeply inclined..
                            mover.MovePlanar(rb, DirectionParallelToFloor(transform.forward) * stickTilt, moveStats.moveSpeed, moveStats.moveAcceleration);	
                        if (!floorRaycast.isHit) //moves additively when airborne..
                            mover.MovePlanarAdditive(rb, dir, moveStats.moveSpeed * 1.75f, moveStats.moveAcceleration * 0.15f);	
                    }
                    if (wallRaycast.isHit)
                    {								
                        // Against a wall, the slide vector replaces the floor-parallel direction,
                        // including when grounded.
                        dir = GetWallSlideVector(transform.forward) * stickTilt;
                        if (floorRaycast.isHit && floorRaycast.hitAngle < 60f) //moves parallel to surface when grounded and not steeply inclined..
                            mover.MovePlanar(rb, dir, moveStats.moveSpeed, moveStats.moveAcceleration);	
                        if (!floorRaycast.isHit) //moves additively when airborne..
                            mover.MovePlanarAdditive(rb, dir, moveStats.moveSpeed * 1.75f, moveStats.moveAcceleration * 0.15f);	
                    }
                }
            }
    }

    public virtual void FaceDirection(Transform objectToRotate, Transform rotateTowards)
    {
        if(active)
            mover.AutoRotate(objectToRotate, rotateTowards, floorRaycast.hitInfo.normal, moveStats.rotateSpeed, Quaternion.identity);
    }

    public virtual void Jump(Vector3 dir, Rigidbody a)
    {
        if (a != null)
            if (active)
                mover.Jump(a, dir * moveStats.jumpSpeed);
    }

    //Math
    public virtual Vector3 GetWallSlideVector(Vector3 direction)
    {
        var wallHit = wallRaycast.hitInfo;
        // The result is twice the direction's part along the wall plane. Walking straight into the
        // wall gives zero, so the character stops instead of pushing in.
        return (Vector3.Reflect(direction, wallHit.normal) + direction) * 1f;
    }

    public virtual Vector3 DirectionParallelToFloor(Vector3 direction)
    {           
        var floorHit = floorRaycast.hitInfo;
        // The two cross products reduce to direction - (direction·n)n, which lays the direction
        // onto the floor plane before it is normalised. On flat ground, (0,0,1) stays (0,0,1).
        var normalRight = Vector3.Cross(-direction, floorHit.normal);
        var dirParrallel = (Vector3.Cross(normalRight, floorHit.normal));
        return dirParrallel.normalized;	
    }
}
