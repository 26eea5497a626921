/*
 * Stores two measurements of target taken from a caller-supplied Transform, and each one is
 * refreshed only when its method is called.
 */
using UnityEngine;

[System.Serializable]
public class AISensor
{
	public Transform target;
	public float distanceToTarget;
	public Vector2 targetPosition;
	
	public virtual void GetDistance ( Transform self ) 
	{
		distanceToTarget = Vector3.Distance(self.position, target.position);
	}
	
	public virtual void GetTargetPosition ( Transform localSelf )
	{
		// Only the local x and y are kept; the local z is discarded.
		Vector3 localPos = localSelf.InverseTransformPoint(target.position);
		targetPosition.x = localPos.x;
		targetPosition.y = localPos.y;
	}
}
