using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(BoxCollider))]
public class DamageZone : MonoBehaviour
{
	public Damager damage;
	public LayerMask mask;
	
	private BoxCollider col;
	
    // Awake is called when the script instance is being loaded
    public virtual void Awake()
    {
        col		= (BoxCollider)GetComponent(typeof(BoxCollider));
    }

	public virtual void OnTriggerStay()
	{
		// Harvest all colliders inside
		Collider[] hitColliders = Physics.OverlapBox(transform.TransformPoint(col.center), Vector3.Scale(col.size, transform.lossyScale) * 0.5f, transform.rotation, mask, QueryTriggerInteraction.UseGlobal);
		
		// Check if any colliders are IDamageable, then damage once
		foreach(Collider hitCol in hitColliders)
		{
			IDamageable h	= (IDamageable)hitCol.GetComponent(typeof(IDamageable));
			
			// Runs in every trigger stay callback, so damage repeats while something stays inside,
			// limited only by Damager.
			if (h != null) damage.ApplyDamage(h);
		}
	}
}
