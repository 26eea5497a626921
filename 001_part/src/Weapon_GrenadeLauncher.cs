/*
 * Grenade weapon that launches projectiles and registers each one with a ProjectileRemoteControl,
 * which detonates them later. Update prunes spent entries from the live list every frame. When a
 * weapon selector is set and the game is not paused, its left bumper detonates all grenades and
 * its right bumper detonates one. Shoot is limited by a cooldown and by maxGrenades live grenades
 * at a time.
 */
using UnityEngine;

[System.Serializable]
public class Weapon_GrenadeLauncher : MonoBehaviour, IWeapon
{
	public bool safety;
	public bool automatic;

	public ProjectileLauncher launcher;
	public GeneralTimer shootCooldown;

	public ProjectileRemoteControl grenadeControl;
	/// <summary>
	/// The limit counts live grenades, not shots; with 3, a fourth shot is refused until one is
	/// removed from the list.
	/// </summary>
	public int maxGrenades = 3;

	public Weapon_Selector weaponSelector;

	/// <summary>
	/// Every live grenade is detonated when this is disabled; spent entries are pruned first.
	/// </summary>
	public virtual void OnDisable ()
	{
		grenadeControl.RemoveEmptyProjectiles ();
		grenadeControl.DetonateAllProjectilesInstant ();
	}

	public virtual void Awake () 
	{
		launcher.projectile.Start ();
	}

	public virtual void Update ()
	{
		// Pruning before any detonation or shot keeps liveProjectiles.Count accurate for the limit
		// in Shoot.
		grenadeControl.RemoveEmptyProjectiles ();

		if (Input.GetMouseButtonDown (1)) 
		{
		}

		if (Input.GetMouseButtonDown (2)) 
		{
		}

		// Time.timeScale of 0 blocks remote detonation while paused.
		if (weaponSelector != null && Time.timeScale > 0)
		{
			if (weaponSelector.controller.lb_Button.onButtonDown)
			{
				// The detonate-all path runs as a coroutine, so it can spread across frames.
				StartCoroutine (grenadeControl.DetonateAllProjectiles ());
			}

			if (weaponSelector.controller.rb_Button.onButtonDown)
			{
				grenadeControl.DetonateProjectile ();
			}
		}
	}

	public virtual void FirePrimaryStart () 
	{
		// Semi-automatic launches only on the press call; automatic launches from FirePrimaryStay.
		if (!automatic) Shoot ();
	}

	public virtual void FirePrimaryStay () 
	{
		if (automatic) Shoot ();
	}

	public virtual void FirePrimaryStop () 
	{

	}

	public virtual void FireSecondaryStart () 
	{

	}

	public virtual void FireSecondaryStay () 
	{

	}

	public virtual void FireSecondaryStop () 
	{

	}

	public virtual void FireSpecialStart () 
	{

	}

	public virtual void FireSpecialStay () 
	{

	}

	public virtual void FireSpecialStop () 
	{

	}

	public virtual void Reload () 
	{

	}

	public virtual void Equip () 
	{

	}

	public virtual void Unequip () 
	{

	}

	public virtual string GetStats () 
	{
		return null;
	}

	public virtual void WeaponReset () 
	{
		Debug.Log ("Weapon Grenades Reset");
		shootCooldown.Cancel ();
		// Reset detonates every live grenade at once instead of leaving them in the world.
		grenadeControl.DetonateAllProjectilesInstant ();
	}

	public virtual void Shoot () 
	{
		if (!shootCooldown.state && grenadeControl.liveProjectiles.Count < maxGrenades) 
		{
			var p = launcher.projectile.Spawn (launcher.firespot);

			launcher.Launch (p);
			// Registration happens right after launch so the new grenade counts toward maxGrenades
			// straight away.
			grenadeControl.AddLiveProjectile (p);
			shootCooldown.StartTimer (this);
		}
	}
}
