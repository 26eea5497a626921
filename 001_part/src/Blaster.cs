/*
 * Holds firing settings and an ammo tally for a projectile weapon, defaulting to one round per
 * shot with infinite ammo.
 */
using System;
using UnityEngine;

[Serializable]
public class Blaster : ProjectileWeapon				
{
	// Properties
    public float rateOfFire;
    public float damagePerShot;
    public float projectileSpeed;
	public int ammoTotal;
	public int ammoSpent;
	public int ammoPerShot;
	public bool automatic;
	public bool infiniteAmmo;
	public bool safety;
	
	public Blaster()
	{
		ammoPerShot		= 1;
		infiniteAmmo	= true;
	}
	
	/// <summary>
	/// Spent ammo only grows while infiniteAmmo is off.
	/// </summary>
	public virtual void ConsumeAmmo(int a)		// Consume ammo
	{
		// if not having infinite ammo
		if (!infiniteAmmo) ammoSpent += a;
	}
}
