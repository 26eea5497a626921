/*
 * Keeps one object's health as damage added up against a maximum, with an optional life timer and
 * a damage cooldown that run on the MonoBehaviour passed in. That owner also supplies the target
 * when none is set. Death marks the object dead, cancels both timers and hides the target. Reset
 * clears damage and the cooldown and spawns a pooled object at the spawn point, or at the target
 * when there is none.
 */
using System;
using UnityEngine;

[Serializable]
public class HealthBasic
{
	public float health = 100.0f;		// Maximum
	public float damage;				// Accumulated; dead once it reaches health
	public bool isDead;
	public bool isImmortal;
	
	public GameObject target;			// Fetched from the owner when none is set
	public Transform spawnPoint;
	public ObjectPool spawnPrefab;
	
	public bool timedLife;
	public GeneralTimer lifeTimer;
	public GeneralTimer damageCooldown;
	
	public virtual void TimedLifeStart(MonoBehaviour owner)
	{
		if (target == null) target = owner.gameObject;
		
		if (timedLife)
		{
			// The owner must implement IKillable when timedLife is on, or this cast throws.
			lifeTimer.onComplete = ((IKillable)owner).Death;
			lifeTimer.StartTimer(owner);
		}
	}
	
	public virtual void ApplyDamage(float amount, MonoBehaviour owner)
	{
		ApplyDamageBypass(amount, owner);
		damageCooldown.StartTimer(owner);
	}
	
	public virtual void ApplyDamageBypass(float amount, MonoBehaviour owner)
	{
		if (target == null) target = owner.gameObject;
		damage += amount;
	}
	
	public virtual void Death()
	{
		isDead = true;
		lifeTimer.Cancel();
		damageCooldown.Cancel();
		target.SetActive(false);
	}
	
	public virtual void Reset()
	{
		damage = 0;
		isDead = false;
		damageCooldown.Cancel();
		spawnPrefab.Spawn(spawnPoint != null ? spawnPoint : target.transform);
	}
	
	// Does nothing without a spawn point
	public virtual void TeleportToSpawnPoint()
	{
		if (spawnPoint != null) target.transform.position = spawnPoint.position;
	}
}
