/*
 * A projectile weapon that fires through IWeapon calls. Its own Update reads the mouse but takes
 * no action. FirePrimaryStart fires once for semi-automatic use, and FirePrimaryStay fires every
 * call for automatic use. Shoot spawns from the launcher, hands over this weapon's damage and
 * starts the cooldown.
 */
using UnityEngine; 

[System.Serializable]
public class Weapon_Blaster : MonoBehaviour, IWeapon
{
	public bool safety;
	public bool automatic;

	public ProjectileLauncher launcher;
	public GeneralTimer shootCooldown;

	public Damager damage;

	public virtual void Awake () 
	{
		// The launcher's projectile source is set up in Awake, before any shot can spawn from it.
		launcher.projectile.Start ();
	}

	public virtual void OnEnable () 
	{

	}

	public virtual void Update () 
	{
		if (Input.GetMouseButton (0) && automatic) 
		{

		}

		if (Input.GetMouseButtonDown (0) && !automatic) 
		{
		}
	}

	public virtual void FirePrimaryStart () 
	{
		// Semi-automatic fires only on the press call; automatic fires only from FirePrimaryStay.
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

	/// <summary>
	/// Cancels the cooldown so the next shot is not blocked.
	/// </summary>
	public virtual void WeaponReset () 
	{
		Debug.Log ("Weapon Blaster Reset");
		shootCooldown.Cancel ();
	}

	public virtual void Shoot () 
	{
		// A shot needs the cooldown to be idle and safety to be off.
		if (!shootCooldown.state && !safety)
		{
			var p = launcher.projectile.Spawn (launcher.firespot);
			if (p != null)
			{
				// The receiver is optional, so a projectile without SetDamage still launches.
				p.SendMessage ("SetDamage", damage, SendMessageOptions.DontRequireReceiver);
				launcher.Launch (p);
			}
			// The cooldown starts even when Spawn returns null.
			shootCooldown.StartTimer (this);
		}
	}
}
