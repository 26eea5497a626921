/*
 * Melee weapon built on Weapon_EnergyBase that attacks by spawning a launched projectile and
 * restarting an attack animation. FirePrimaryOnce only shoots and starts the cooldown, so every
 * caller pays ammo itself. These are the semi-automatic paths in Update and FirePrimaryStart, and
 * the automatic path in the coroutine. The automatic path works through fireState: Update sets it
 * while the button is held, and the coroutine clears it on each attack.
 */
using UnityEngine; 
using System.Collections;

[System.Serializable]
public class Weapon_EnergyMelee : Weapon_EnergyBase, IWeapon
{
	[Header ("Melee Settings")]
	[Space (7)]
	public bool automatic;

	public ProjectileLauncher launcher;
	public GeneralTimer shootCooldown;

	public Damager damager;

	[Space (7)]
	[Header ("Melee Animation")]
	public Animator animator;
	/// <summary>
	/// Name of the animator state that Shoot plays.
	/// </summary>
	public string attackAnim = "Melee Attack";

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
				FirePrimaryStart ();
			}
			if (Input.GetMouseButtonUp (0)) 
			{
				FirePrimaryStop ();
			}
		}

		if (!automatic && Input.GetMouseButtonDown (0)) 
		{
			// The overheat and cooldown checks are made here because FirePrimaryOnce does not make
			// them.
			if (overheated == false && shootCooldown.state == false) 
			{
				FirePrimaryOnce ();
				// Ammo is charged here, after the attack; for example, at 28 of 30 with rate 5,
				// ammoSpent reaches 33 and the weapon overheats.
				if (!infinite) AmmoConsume (ammoConsumeRate);
			}
		}
	}

	public virtual void FirePrimaryOnce () 
	{
		Shoot ();
		shootCooldown.StartTimer (this);
	}

	public override void FirePrimaryStart () 
	{
		if (!overheated) 
		{
			fireState = true;
		}

		// The same check-and-charge sequence as the semi-automatic branch in Update, for callers
		// that go through IWeapon.
		if (!automatic && overheated == false && shootCooldown.state == false) 
		{
			FirePrimaryOnce ();
			if (!infinite) AmmoConsume (ammoConsumeRate);
		}
	}

	/// <summary>
	/// Left empty because automatic attacks come from the coroutine and fireState.
	/// </summary>
	public override void FirePrimaryStay () 
	{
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
		base.WeaponReset ();
		shootCooldown.Cancel ();
	}

	public override IEnumerator AmmoConsumptionCycle ()
	{
		ammoTimer.CancelTimer ();

		while (true)
		{
			// Automatic attacks happen here, paced by the shoot cooldown, while fireState is set.
			if (automatic && fireState && !shootCooldown.state)
			{
				fireState = false;

				FirePrimaryOnce ();
				shootCooldown.StartTimer (this);

				if (!infinite)
				{
					// The ammo timer is started right after consuming ammo, so regen waits one
					// timer period after each attack.
					AmmoConsume (ammoConsumeRate);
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
		p.SendMessage ("SetDamage", damager, SendMessageOptions.DontRequireReceiver);
		launcher.Launch (p);

		if (animator != null) 
		{
			// Layer -1 plays the state on the first layer that contains it, and a normalized time
			// of 0 restarts the animation on every attack.
			animator.Play (attackAnim, -1, 0);
		}
	}
}
