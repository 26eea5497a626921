/*
 * Each LateUpdate, eases this object's rotation and then its position toward a target Transform
 * through a StandardMover, with both speeds scaled by one multiplier. It does nothing while
 * deactivated or while no target is set.
 */
using System;
using UnityEngine;

[Serializable]
public class BasicCamControl : MonoBehaviour
{
	public bool activated;
	[Tooltip("This is the object the camera will lerp to")]
	public Transform target;
	public float lerpMultiplier;
	public float posLerpSpeed;
	public float rotLerpSpeed;
	public StandardMover mover;

	public BasicCamControl()
	{
		activated = true;
		lerpMultiplier = 1;
		posLerpSpeed = 10;
		rotLerpSpeed = 10;
	}

	public virtual void Start()
	{
	}

	public virtual void LateUpdate()
	{
		if(activated == true && target != null)
			{
				Transform  obj = GetComponent <Transform>();
				
				mover.RotateToTarget (obj,target.rotation,rotLerpSpeed * lerpMultiplier);
				// Each step closes speed × deltaTime of the remaining gap: a speed of 10 at 60 fps
				// closes about a sixth per frame.
				mover.VectorMoveToPosition (obj,target.position,posLerpSpeed * lerpMultiplier);
			}
	}

	public virtual void ToggleActivated(bool a)
	{
		activated = a;
	}

	public virtual void SetTarget (Transform a)
	{
		target = a;
	}
}
