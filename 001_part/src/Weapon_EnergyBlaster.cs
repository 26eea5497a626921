/*
 * Energy-based projectile weapon built on Weapon_EnergyBase's heat model, in which every shot
 * costs ammoConsumeRate unless infinite. FirePrimaryOnce is the single firing path. Semi-automatic
 * fire reaches it from FirePrimaryStart, and automatic fire reaches it from FirePrimaryStay and
 * from the overridden coroutine whenever fireState is set and the cooldown is idle. The coroutine
 * also runs the base regen rules, so ammo recovers only while fireState is false.
 */
using UnityEngine; 
using System.Collections;

[System.Serializable]
public class Weapon_EnergyBlaster : Weapon_EnergyBase, IWeapon
{
	[Header ("Blaster Settings")]
	[Space (7)]
	public bool automatic;

	public ProjectileLauncher launcher;
	public GeneralTimer shootCooldown;

	public Damager damager;

	public override void OnEnable () 
	{
		StartCoroutine (AmmoConsumptionCycle ());
	}

	public override void Update () 
	{
		if (automatic) 
		{
			if (Input.GetMouseButton (0)) 
			{
			}
			if (Input.GetMouseButtonUp (0)) 
			{
			}
		}

		if (!automatic && Input.GetMouseButtonDown (0)) 
		{
			if (overheated == false && shootCooldown.state == false) 
			{
			}
		}
	}

	/// <summary>
	/// Nothing fires while overheated or during the cooldown. A shot that takes ammoSpent to
	/// ammoMax overheats the weapon at once; for example, at 95 of 100 with rate 5, this shot is
	/// the last.
	/// </summary>
	public virtual void FirePrimaryOnce () 
	{
		if (overheated == false && shootCooldown.state == false) 
		{
			Shoot ();
			shootCooldown.StartTimer (this);
			if (!infinite) AmmoConsume (ammoConsumeRate);
		}
	}

	public override void FirePrimaryStart () 
	{
		if (!overheated) 
		{
			// fireState stays true after a semi-automatic shot until FirePrimaryStop, which pauses
			// regen while the button is held.
			fireState = true;
		}

		if (!automatic) FirePrimaryOnce ();
	}

	public override void FirePrimaryStay () 
	{
		if (automatic) FirePrimaryOnce ();
	}

	public override void FirePrimaryStop () 
	{
		fireState = false;
	}

	public override void FireSecondaryStart () 
	{

	}

	public override void FireSecondaryStay () 
	{

	}

	public override void FireSecondaryStop () 
	{
	}

	public override void FireSpecialStart () 
	{

	}

	public override void FireSpecialStay () 
	{

	}

	public override void FireSpecialStop () 
	{

	}

	public override void Reload () 
	{

	}

	public override void Equip () 
	{

	}

	public override void Unequip () 
	{

	}

	public override string GetStats () 
	{
		return null;
	}

	public override void WeaponReset () 
	{
		// The base reset cancels the ammo timer and clears fireState; the cooldown is cancelled
		// here.
		base.WeaponReset ();
		shootCooldown.Cancel ();
	}

	public override IEnumerator AmmoConsumptionCycle ()
	{
		ammoTimer.CancelTimer ();

		while (true)
		{
			if (automatic && fireState && !shootCooldown.state)
			{
				// Clearing fireState makes the coroutine fire once per FirePrimaryStart and lets
				// regen resume when the ammo timer is idle.
				fireState = false;

				// FirePrimaryOnce already starts the cooldown and uses ammo unless infinite.
				FirePrimaryOnce ();
				shootCooldown.StartTimer (this);

				if (!infinite)
				{
					// Starting the ammo timer after a shot delays the next regen tick by one timer
					// period.
					ammoTimer.StartTimer (this);
				}
			}

			if (!ammoTimer.state && !fireState && !overheated) 
			{
				AmmoRegen (ammoRegenRate);
				ammoTimer.StartTimer (this);
			}

			if (!ammoTimer.state && !fireState && overheated) 
			{
				AmmoRegen (ammoOverheatedRegenRate);
				ammoTimer.StartTimer (this);
			}
			yield return null;
		}
	}

	public virtual void Shoot () 
	{
		var p = launcher.projectile.Spawn (launcher.firespot);
		// The damage is sent by message, so only projectiles with a SetDamage receiver use it.
		p.SendMessage ("SetDamage", damager, SendMessageOptions.DontRequireReceiver);
		launcher.Launch (p);
	}
}
