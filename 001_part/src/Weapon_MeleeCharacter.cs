/*
 * Performs a melee hit as an IWeapon when primary fire starts and safety is off. It queries a
 * sphere placed at offset in local space, replaces each hit rigidbody's velocity with impactForce
 * turned to world space and scaled by a random 0.75 to 1.25, and damages each IDamageable through
 * damager. One pooled impact effect spawns at the hit point if anything overlapped. Other IWeapon
 * calls are empty.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class Weapon_MeleeCharacter : MonoBehaviour, IWeapon	
{		
	public bool safety							= false;
	
	public float radius							= 1.0f;
	public Vector3 offset;
	public Vector3 impactForce;
	
	public Damager damager;
	
	public LayerMask mask;
	public ObjectPool impact;
	
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void Shoot()
	{
		Transform currentTransform	= (Transform)GetComponent(typeof(Transform));
		Vector3 actualImpactPos		= currentTransform.TransformPoint(offset);
		Vector3 actualImpactForce	= currentTransform.TransformDirection(impactForce);
		// Offset and impactForce follow the object's rotation and scale; e.g. offset (0,0,1) on an
		// unscaled object facing +X puts the sphere one unit along +X.
		Collider[] hitColliders = Physics.OverlapSphere(actualImpactPos, radius, mask);
		
		for (int i = 0; i < hitColliders.Length; i++)
		{
			// Get rigidbody
			Rigidbody fling			= (Rigidbody)hitColliders[i].GetComponent(typeof(Rigidbody));
			
			// Apply forces
			if (fling != null) fling.velocity = actualImpactForce * UnityEngine.Random.Range(0.75f, 1.25f);
			
			// Get health
			IDamageable health		= (IDamageable)hitColliders[i].GetComponent(typeof(IDamageable));
			
			// Damage target
			if (health != null)
			{
				// Each overlapping collider is handled on its own, so an object with several
				// colliders in range is damaged once per collider.
				damager.ApplyDamage(health);
			}
		}
		
		// Little vfx
		if (hitColliders.Length > 0)impact.Spawn(actualImpactPos, currentTransform.rotation);
	}
	
	public virtual void OnDrawGizmos()
	{
		// Preview
		Vector3 actualImpactPos		= ((Transform)GetComponent(typeof(Transform))).TransformPoint(offset);
		Vector3 actualImpactForce	= ((Transform)GetComponent(typeof(Transform))).TransformDirection(impactForce);
		Gizmos.color				= Color.blue;
		Gizmos.DrawWireSphere(actualImpactPos, radius);
		Gizmos.color				= Color.red;
		Gizmos.DrawRay(actualImpactPos, actualImpactForce);
	}
	
	public virtual void FirePrimaryStart()
	{
		if (!safety)Shoot();
	}

	public virtual void FirePrimaryStay()
	{
	}

	public virtual void FirePrimaryStop()
	{
	}
	
	public virtual void FireSecondaryStart()
	{
	}

	public virtual void FireSecondaryStay()
	{
	}

	public virtual void FireSecondaryStop()
	{
	}
	
	public virtual void FireSpecialStart()
	{
	}

	public virtual void FireSpecialStay()
	{
	}

	public virtual void FireSpecialStop()
	{
	}

	public virtual void Reload()
	{
	}
	
	public virtual void Equip()
	{
	}
	public virtual void Unequip()
	{
	}
	public virtual string GetStats()
	{
		return null;
	}
	public virtual void WeaponReset()
	{
	}
}
