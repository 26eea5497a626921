/*
 * Runs a Destruction on its own game object when Destroy is called, then deactivates it; the life
 * timer starts on Start and on each enable, and is cancelled on disable.
 */
using System;
using UnityEngine;

[Serializable]
public class DestructionScript : MonoBehaviour, IDestructible
{
	// Reference
	public bool enabled										= false;
	public Destruction destruction;
	public bool timedLife									= false;
	public GeneralTimer lifeTimer							= new GeneralTimer();
	
	public virtual void Start()
	{
		// Start The reference
		destruction.deathPrefab.Start();
		lifeTimer.StartTimer(this);
	}
	
	public virtual void OnEnable()
	{
		lifeTimer.StartTimer(this);
	}
	
	public virtual void OnDisable()
	{
		lifeTimer.CancelTimer();
	}
	
	public virtual void Update()
	{
	}
	
	/// <summary>
	/// Deactivating after Death keeps the object gone even if Death leaves it active.
	/// </summary>
	public virtual void Destroy()
	{
		// Destroy function
		
		destruction.Death(gameObject);
		
		// Failsafe to ensure death
		gameObject.SetActive(false);
	}
}
