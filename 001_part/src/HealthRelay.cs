/*
 * Passes Damage and DamageBypass calls straight on to the HealthScript it references.
 */
using System;
using UnityEngine;

[Serializable]
public class HealthRelay
{
	public HealthScript health;
	
	public virtual void Damage(float a)
	{
		health.Damage(a);
	}
	
	public virtual void DamageBypass(float a)
	{
		health.DamageBypass(a);
	}
}
