// Use this to create an explosion
// place this in a game object's code to use

using System;
using UnityEngine;
using UnityEngine.Events;

using Random = UnityEngine.Random;

/// <summary>
/// Serializable so it can be embedded as a field in a component and configured in the inspector.
/// </summary>
[Serializable]
public class Explosion
{
	[Tooltip("Use this to ignore object damage cooldown")]
	public bool					damageBypass	= false;

    public float				radius; // radius of the explosion
	public float				force; // force to apply on each object
	/// <summary>
	/// Sampled with hit distance divided by radius, so the curve's useful range is 0 at the centre
	/// to 1 at the edge.
	/// </summary>
	public AnimationCurve		forceFalloff;
	public float				upForce; // additional force are applied upwards
	public float				damage; // damage to objects
	public AnimationCurve		damageFalloff;
	/// <summary>
	/// Not read by Explode or ExplodeSingle, which always pass ForceMode.VelocityChange.
	/// </summary>
	public ForceMode			forceType		= ForceMode.VelocityChange;
	
	[Tooltip("What gets included in explosion effects")]public LayerMask	mask;
	
	public UnityEvent onExplode;

	/// <summary>
	/// Pushes and damages every collider in the mask within radius that the explosion can see
	/// directly.
	/// </summary>
	public virtual void Explode(Transform pos)
	{
		// Find explodable stuff nearby
		Collider[] cols				= Physics.OverlapSphere(pos.position, radius, mask);

		// Loop for each 
		for (int i = 0; i < cols.Length; i++)
		{
			// Assign components
			Transform currentTransform	= cols[i].GetComponent<Transform>(); // get transform
			
			// Check if can explode the target
			RaycastHit hit		= new RaycastHit();
			// Raycast aims at the collider's transform origin, so an object only counts as hit
			// when that ray's first hit is its own collider.
			Vector3 toTarget		= currentTransform.position - pos.position;
			Physics.Raycast(pos.position, toTarget, out hit, radius, mask);
			bool isExplodable	= (hit.collider == cols[i]); // check if there is a clear line of sight between explosion and object
			
			// Calculate distance between current position and object position
			float distanceInterval		= hit.distance / radius; // Take raycast hit
			Vector3 currentDir			= toTarget.normalized;
			Vector3 currentPositionForce = currentDir * forceFalloff.Evaluate(distanceInterval) * force;
			float currentPositionDamage = damageFalloff.Evaluate(distanceInterval) * damage;
			
			// if target movable
			Rigidbody targetFlingRb		= cols[i].GetComponent<Rigidbody>();
			if (targetFlingRb != null)
			{
				// Fling target to the distance
				if (isExplodable)
				{
					// Add force to the target
					targetFlingRb.AddForce(currentPositionForce, ForceMode.VelocityChange);
					
					// Apply upward modifier
					// Go to local space
					Vector3 localVel		= currentTransform.InverseTransformDirection(targetFlingRb.velocity);
					
					// Stack up Y value
					localVel.y				= upForce;
					
					// Go back to world space
					targetFlingRb.velocity	= currentTransform.TransformDirection(localVel);
				}
			}
			
			// if target hurtable
			IDamageable targetHealth		= cols[i].GetComponent<IDamageable>();
			if (targetHealth != null)
			{
				// Damage target to the distance
				if (isExplodable)
				{
					// Damage the target
					targetHealth.Damage(currentPositionDamage);
				}
			}
		}
		
		// Event on explode
		if (onExplode != null)
			onExplode.Invoke();
	}
	
	/// <summary>
	/// Hits one given target with no line-of-sight check, so force and damage apply even when the
	/// ray hits something else.
	/// </summary>
	public virtual void ExplodeSingle(Transform pos, Transform target)
	{
		// Check if can explode the target
		RaycastHit hit = new RaycastHit();
		Vector3 desiredDir			= target.position - pos.position;
		Physics.Raycast(pos.position, desiredDir, out hit, radius, mask);
		
		// Calculate distance between current position and object position
		float distanceInterval		= (hit.collider != null && hit.collider.transform == target ? hit.distance : desiredDir.magnitude) / radius; // Take raycast hit on the target, else its distance
		Vector3 currentPositionForce = desiredDir.normalized * forceFalloff.Evaluate(distanceInterval) * force;
		float currentPositionDamage = damageFalloff.Evaluate(distanceInterval) * damage;
		
		// if target movable
		// Assign components
		Rigidbody targetFlingRb		= target.GetComponent<Rigidbody>();
		if (targetFlingRb != null)
		{
			// Fling target to the distance
			// Add force to the target
			targetFlingRb.AddForce(target.up * upForce, ForceMode.VelocityChange);
			targetFlingRb.AddForce(currentPositionForce, ForceMode.VelocityChange);
		}
		
		// if target hurtable
		IDamageable targetHealth		= target.GetComponent<IDamageable>();
		if (targetHealth != null)
		{
			// Damage target to the distance
			// Damage the target
			targetHealth.Damage(currentPositionDamage);
		}
		
		// Event on explode
		if (onExplode != null)
			onExplode.Invoke();
	}
	
	// Specifically made for enemy detection
	public virtual void ExplodeV2(Transform pos)
	{
		// No mask here, so every nearby body is flung; the mask only decides who takes damage.
		Collider[] cols				= Physics.OverlapSphere(pos.position, radius);
		
		// Loop for each target
		for (int i = 0; i < cols.Length; i++)
		{
			// Assign components
			Transform currentTransform	= cols[i].GetComponent<Transform>(); // get transform
			Rigidbody targetFlingRb		= cols[i].GetComponent<Rigidbody>();
			
			// Calculate
			Vector3 currentPositionForce = (currentTransform.position - pos.position) * force;
			
			// if target movable
			if (targetFlingRb != null)
			{
				// Apply force on the object to move it
				targetFlingRb.velocity = currentPositionForce;
				
				// Apply upward modifier
				{
					// Go to local space
					Vector3 localVel		= targetFlingRb.transform.InverseTransformDirection(targetFlingRb.velocity);
					
					// Stack up Y value
					localVel.y				= upForce + (localVel.y * 0.25f);
					
					// Go back to world space
					localVel				= targetFlingRb.transform.TransformDirection(localVel);
					targetFlingRb.velocity	= localVel;
				}
			}
			
			// if target hurtable
			bool isHurtable				= IsInLayerMask(cols[i].gameObject, mask);
			IDamageable targetHealth	= cols[i].GetComponent<IDamageable>(); // get damagable
			if (targetHealth != null)
			{
				// Damage the target if hurtable
				if (isHurtable)
				{
					if (!damageBypass) targetHealth.Damage(damage);
					if (damageBypass) targetHealth.DamageBypass(damage);
				}
			}
		}
	}
	
	/// <summary>
	/// Shifts 1 by the layer index to get that layer's bit; layer 3 gives 8, and the result is true
	/// when that bit is set in the mask.
	/// </summary>
	public virtual bool IsInLayerMask(GameObject obj, LayerMask msk) 
	{
		int objectLayer = 1 << obj.layer;
		if((msk.value & objectLayer) > 0) 
			return true;
		else
			return false;
	}
}
