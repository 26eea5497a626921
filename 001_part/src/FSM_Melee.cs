/*
 * Implements IWeapon with empty virtual bodies, so every fire, reload, equip and reset call does
 * nothing unless a subclass overrides it, and GetStats returns null.
 */
using System;
using UnityEngine;

[Serializable]
public class FSM_Melee : MonoBehaviour, IWeapon
{
	// Start is called before the first frame update
	public virtual void Start()
	{
	}

	// Update is called once per frame
	public virtual void Update()
	{
	}
	
	public virtual void FirePrimaryStart()
	{
	}

	public virtual void FirePrimaryStay()
	{
	}

	public virtual void FirePrimaryStop()
	{
	}
	
	public virtual void FireSecondaryStart()
	{
	}

	public virtual void FireSecondaryStay()
	{
	}

	public virtual void FireSecondaryStop()
	{
	}
	
	public virtual void FireSpecialStart()
	{
	}

	public virtual void FireSpecialStay()
	{
	}

	public virtual void FireSpecialStop()
	{
	}

	public virtual void Reload()
	{
	}
	public virtual void Equip()
	{
	}
	public virtual void Unequip()
	{
	}
	/// <summary>
	/// Callers reading stats must handle null here, since no stats string is built.
	/// </summary>
	public virtual string GetStats()
	{
		return null;
	}
	public virtual void WeaponReset()
	{
	}
}
