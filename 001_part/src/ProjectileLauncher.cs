/*
 * Takes an already spawned projectile and jitters its X and Y position by up to randomOffset each.
 * It then sets its rigidbody velocity along the fire spot's forward axis times velocity and adds X
 * and Y spread of up to randomRotation, before raising onLaunch.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class ProjectileLauncher
{
    public Transform firespot;
    public ObjectPool projectile;
    public float velocity = 10.0f;
	public float randomOffset = 0.25f;
	public float randomRotation = 1.5f;
	
	public UnityEvent onLaunch;
	
    public virtual void Launch(GameObject a)
    {
        Transform t	= a.GetComponent<Transform>();
		// Randomly offset the projectile position
		t.position			= new Vector3(t.position.x, t.position.y + UnityEngine.Random.Range(-randomOffset, randomOffset), t.position.z);
		t.position			= new Vector3(t.position.x + UnityEngine.Random.Range(-randomOffset, randomOffset), t.position.y, t.position.z);
        Rigidbody projrb			= a.GetComponent<Rigidbody>(); // get rigidbody of the spawned projectile
        if (projrb != null)
        {
            // move projectile forward with a random spread
            projrb.velocity			= firespot.forward * velocity;
			// Spread is added on world axes, not relative to firespot; e.g. velocity 10 along +Z
			// with a +1.2 draw gives (1.2, 0, 10) before the Y step.
			projrb.velocity			= new Vector3(projrb.velocity.x + UnityEngine.Random.Range(-randomRotation, randomRotation), projrb.velocity.y, projrb.velocity.z);
			projrb.velocity			= new Vector3(projrb.velocity.x, projrb.velocity.y + UnityEngine.Random.Range(-randomRotation, randomRotation), projrb.velocity.z);
        }
		
		// Run event
		if (onLaunch != null)
			onLaunch.Invoke();
    }
}
