using System;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class HealthScript : MonoBehaviour, IKillable, IHasSubObjects, IDamageable
{
	public HealthBasic healthBasic;
	public Destruction destruction;
	public HealthSubObjectChain subObjectChain;
	public HealthEvents healthEvents;
	
	Rigidbody rb;
	
	public virtual void Awake()
	{
		// Reference
		destruction.deathPrefab.Start();
		healthBasic.spawnPrefab.Start();
		healthBasic.TimedLifeStart(this);
		// Cached once here; Reset then clears its velocity.
		rb	= (Rigidbody)GetComponent(typeof(Rigidbody));
		
		// Instantiate events
		healthEvents.InstantiateDamageObject(transform);
	}
	
	public virtual void OnEnable()
	{
		// Cancel current timers, in case
		healthBasic.lifeTimer.Cancel();
		healthBasic.damageCooldown.Cancel();
		healthBasic.TimedLifeStart(this);
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void Death()
	{
		// Guard ensures death effects and events fire only once until Reset.
		if (!healthBasic.isDead)
		{
			// Reference
			GameObject target				= healthBasic.target;
			
			// Trigger: Destruction Script
			destruction.Death(target);
			
			// Trigger: Death Event
			healthEvents.OnDeath();
			
			// Trigger: Basic Health
			healthBasic.Death();

			// Subobject stuff
			subObjectChain.KillChildren();
			subObjectChain.UpdateParent();
			
			// Disable target, just in case Health Basic wasn't able to fetch the target (happens if target is the one bearing the script for some reason)
			healthBasic.target.SetActive(false);
		}
	}
	
	[ContextMenu("Reset")]
	public virtual void Reset()
	{
		// Trigger: Health Basic
		if(rb != null)rb.velocity		= new Vector3 (0, 0, 0);
		healthBasic.Reset();				// Reset basic health
		healthBasic.TeleportToSpawnPoint();
		
		// Failsafe: Try setting the game object to active, just in case
		healthBasic.target.SetActive(true);
		
		// Trigger: SubObjectChain
		subObjectChain.Reset();				// Reset children of health script
		
		// Trigger: Reset Event
		healthEvents.OnReset();
		
		// Stuff
		healthBasic.TimedLifeStart(this);
	}
	
	public virtual void MakeImmortal(bool a)		// Use to turn on or off immortality
	{
		healthBasic.isImmortal = a;
	}
	
	public virtual void Damage(float a)
	{
		// Damage basic health
		if (!healthBasic.damageCooldown.state && !healthBasic.isImmortal && !healthBasic.isDead)
		{
			healthBasic.ApplyDamage(a, this);
			healthEvents.OnDamage(a);
			// Death triggers once accumulated damage reaches health, so equal counts as dead.
			if (healthBasic.damage >= healthBasic.health) Death();
		}
	}
	
	/// <summary>
	/// Skips the cooldown check only; immortal and dead targets still take nothing.
	/// </summary>
	public virtual void DamageBypass(float a)
	{
		// Damage basic health
		if (!healthBasic.isImmortal && !healthBasic.isDead)
		{
			healthBasic.ApplyDamageBypass(a, this);
			healthEvents.OnDamage(a);
			if (healthBasic.damage >= healthBasic.health) Death();
		}
	}
	
	// For subobject reference, if parent has subobjects
	public virtual void OnSubobjectDeath()
	{
		// Stays true if already dead, though the event is then not raised.
		bool result		= true;
		
		if (!healthBasic.isDead)
		{
			// The result is stored in statement object
			result			= subObjectChain.GetChildrenState();
			
			// Compare the states
			if(result == true)healthEvents.OnSubobjectsDead();
		}
	}
}
