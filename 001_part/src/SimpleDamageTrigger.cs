using System;
using UnityEngine;

[Serializable]
public class SimpleDamageTrigger : MonoBehaviour
{
	public Damager damage;
	public Destruction destruction;
	public GeneralTimer minDetonateTime;
	
	// Awake is called when the script instance is being loaded
	public virtual void Awake()
	{
		destruction.Awake();
	}
	
    // Restart the minimum detonation timer when enabled
	public virtual void OnEnable()
	{
		// Cancel timer
		minDetonateTime.CancelTimer();
		minDetonateTime.StartTimer(this);
	}

    // On trigger, detonate
    public virtual void OnTriggerEnter(Collider a)
    {
        IDamageable damagable = (IDamageable)a.GetComponent(typeof(IDamageable));
		
		if (damagable != null)damage.ApplyDamage(damagable);

		// Destroyed on any trigger contact, even with objects that take no damage.
		Death();
    }

	public virtual void SetDamage(Damager d)
	{
		damage = d;
	}

    public virtual void Death()
    {
        // Explosion ded
		destruction.Death(gameObject);
    }
	
	// Kill after set duration
	public virtual void AutoDestruct()
	{
		// Remote detonation is ignored while the minimum-time timer is still running.
		if (!minDetonateTime.state)destruction.Death(gameObject);
	}
}
