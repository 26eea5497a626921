/*
 * Passes its stored damage amount to a target's Damage method.
 */
using System;
using UnityEngine;

[Serializable]
public class Damager
{
	public float damage;

	public virtual void ApplyDamage(IDamageable target)
	{
		target.Damage(damage);
	}
}
