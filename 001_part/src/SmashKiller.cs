using System;
using UnityEngine;

[Serializable]
public class SmashKiller : MonoBehaviour			// Special class for smashers in Critical Recoil
{
	// Reference
	public Damager damage;
	public LayerMask mask;
	public BoxCollider colliderA;
	public BoxCollider colliderB;
	
	public Collider[] debugColA;
	public Collider[] debugColB;
	
	
	public virtual void Awake()
	{

	}
	
	/// <summary>
	/// Only colliders caught by both boxes at once are damaged, meaning crushed between them.
	/// </summary>
	public virtual void OnTriggerStay()
	{
		// Get all intersecting coordinates from each box collider
		// Harvest all colliders inside
		Collider[] hitCollidersA	= Physics.OverlapBox(colliderA.transform.TransformPoint(colliderA.center), Vector3.Scale(colliderA.size, colliderA.transform.lossyScale) * 0.5f, colliderA.transform.rotation, mask, QueryTriggerInteraction.UseGlobal);
		Collider[] hitCollidersB	= Physics.OverlapBox(colliderB.transform.TransformPoint(colliderB.center), Vector3.Scale(colliderB.size, colliderB.transform.lossyScale) * 0.5f, colliderB.transform.rotation, mask, QueryTriggerInteraction.UseGlobal);
		
		// Debug
		debugColA					= hitCollidersA;
		debugColB					= hitCollidersB;
		
		// Check if any overlapping colliders between both arrays
		foreach(Collider a in hitCollidersA)
		{
			// Compare
			foreach(Collider b in hitCollidersB)
			{
				// If match, apply damage
				if (a == b)
				{
					// Damage the object
					IDamageable damageable	= (IDamageable)a.GetComponent(typeof(IDamageable));
					// A collider in both lists is matched once per overlap pass, so it is damaged
					// once each callback.
					if (damageable != null) damage.ApplyDamage(damageable);
				}
					
			}
		}
	}
	
    public virtual void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
		// DrawCube takes full size, so this matches the half extents given to the query.
		Gizmos.DrawCube(colliderA.transform.TransformPoint(colliderA.center), Vector3.Scale(colliderA.size, colliderA.transform.lossyScale));
		Gizmos.DrawCube(colliderB.transform.TransformPoint(colliderB.center), Vector3.Scale(colliderB.size, colliderB.transform.lossyScale));
    }
}
