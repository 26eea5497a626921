/*
 * Energy weapon base in which ammoSpent works like heat: 0 is fully charged, and reaching ammoMax
 * overheats the weapon. Input sets or clears fireState, and the coroutine started in OnEnable
 * polls every frame. Each time ammoTimer is idle, it either consumes ammo while firing or
 * regenerates it while idle, then restarts the timer, so ammoTimer sets the tick rate. Subclasses
 * reuse AmmoConsume, AmmoRegen and the overheat events.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class Weapon_EnergyBase : MonoBehaviour, IWeapon 
{
	[Header ("Base Settings")]
	[Space (7)]
	public bool safety;
	public bool infinite;
	public Transform firespot;

	public bool overheated;
	/// <summary>
	/// Set by FirePrimaryStart and cleared by FirePrimaryStop, AmmoConsume on overheat, or
	/// WeaponReset.
	/// </summary>
	public bool fireState;

	public float ammoMax = 100;
	public float ammoSpent;
	public float ammoConsumeRate = 5;
	public float ammoRegenRate = 2.5f;
	public float ammoOverheatedRegenRate = 2.5f;
	public float ammoMin = 30;

	[Tooltip ("how frequently we update the ammo")]
	public GeneralTimer ammoTimer;

	public UnityEvent onOverheatStart;
	public UnityEvent onOverheatEnd;

	public virtual void OnEnable () 
	{
		// Restarted on every enable, because disabling a MonoBehaviour's GameObject stops its
		// coroutines.
		StartCoroutine (AmmoConsumptionCycle ());
	}

	public virtual void Update () 
	{
		// While the button is held this runs every frame, so fireState stays true until release or
		// overheat.
		if (Input.GetMouseButton (0)) FirePrimaryStart ();
		if (Input.GetMouseButtonUp (0)) FirePrimaryStop ();
	}

	public virtual void FirePrimaryStart () 
	{
		if (!overheated) 
		{
			if (fireState == false) 
			{
			}

			fireState = true;
		}
	}

	public virtual void FirePrimaryStay () 
	{

	}

	public virtual void FirePrimaryStop () 
	{ 
		fireState = false;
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
		ammoTimer.Cancel ();
		fireState = false;
	}

	public virtual IEnumerator AmmoConsumptionCycle ()
	{
		// The timer is cancelled first so the first tick happens on the first frame.
		ammoTimer.CancelTimer ();

		while (true)
		{
			// With infinite set and fireState true, no branch matches, so there is neither
			// consumption nor regen while firing.
			if (!ammoTimer.state && fireState && !infinite)
			{
				AmmoConsume (ammoConsumeRate);
				ammoTimer.StartTimer (this);
			}

			// Regen uses one of two rates depending on whether the weapon is overheated. With the
			// defaults, going from 100 back to 0 takes 40 ticks at 2.5 per tick.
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

	/// <summary>
	/// With the defaults (max 100, 5 per tick), 20 firing ticks overheat the weapon. It then stops
	/// firing and stays locked out until regen brings ammoSpent to 0.
	/// </summary>
	public virtual void AmmoConsume (float amount) 
	{
		ammoSpent += amount;
		if (ammoSpent >= ammoMax) 
		{
			overheated = true;

			if (onOverheatStart != null) onOverheatStart.Invoke ();

			fireState = false;

			// Overshoot is clamped; for example, 98 + 5 is stored as 100.
			ammoSpent = Mathf.Clamp (ammoSpent, 0, ammoMax);
		}
	}

	public virtual void AmmoRegen (float amount) 
	{
		ammoSpent -= amount;
		if (ammoSpent <= 0) 
		{
			bool wasOverheated = overheated;
			overheated = false;

			// Called only on the regen step that ends an overheat.
			if (wasOverheated && onOverheatEnd != null) onOverheatEnd.Invoke ();

			// Takes a negative result back to 0; for example, 1 - 2.5 becomes 0.
			ammoSpent = Mathf.Clamp (ammoSpent, 0, ammoMax);
		}
	}
}
