/*
 * Wraps one weapon GameObject so the selector can treat it as an IWeapon, and carries its unlock
 * flag and UI data. Every call first runs GetIWeapon to find and cache the object's IWeapon
 * component, then forwards to that component, or does nothing when none was found.
 */
using UnityEngine;

[System.Serializable]
public class WeaponSlot : IWeapon
{
	public string name;
	
	public GameObject weaponObject;
	public bool unlockState;
	public string displayInfo; // For UI display
	public Transform uiElement; // Used for UI icon
	
	
	public IWeapon weaponInterface;
	/// <summary>
	/// Set once a lookup finds no component and never cleared, so later calls skip GetComponent. An
	/// IWeapon added to weaponObject afterwards is not found, but assigning weaponInterface
	/// directly still works.
	/// </summary>
	private bool noInterface;
	/// <summary>
	/// Looks up the component only while weaponInterface is empty, so after the first success every
	/// call reuses the cached reference.
	/// </summary>
	public virtual void GetIWeapon() {
		if (!noInterface) {
			if (weaponInterface == null) {
				IWeapon findInterface = weaponObject.GetComponent(typeof(IWeapon)) as IWeapon;
		
				if (findInterface == null) {
					noInterface = true;
					System.Console.WriteLine("No IWeapon interface found!");
				}
				
		
				if (findInterface != null) weaponInterface = findInterface;
			}
		}
		
		
	}
	
	public virtual void FirePrimaryStart() {
		GetIWeapon();
		
		if (weaponInterface != null) weaponInterface.FirePrimaryStart();
	}
	public virtual void FirePrimaryStay()
	{
		GetIWeapon();
		if (weaponInterface != null) weaponInterface.FirePrimaryStay();
	}
	public virtual void FirePrimaryStop()
	{
		GetIWeapon();
		if (weaponInterface != null) weaponInterface.FirePrimaryStop();
	}
	public virtual void FireSecondaryStart()
	{
		GetIWeapon();
		if (weaponInterface != null) weaponInterface.FireSecondaryStart();
	}
	public virtual void FireSecondaryStay()
	{
		GetIWeapon();
		if (weaponInterface != null) weaponInterface.FireSecondaryStay();
	}
	public virtual void FireSecondaryStop()
	{
		GetIWeapon();
		if (weaponInterface != null) weaponInterface.FireSecondaryStop();
	}
	public virtual void FireSpecialStart()
	{
		GetIWeapon();
		if (weaponInterface != null) weaponInterface.FireSpecialStart();
	}
	public virtual void FireSpecialStay()
	{
		GetIWeapon();
		if (weaponInterface != null) weaponInterface.FireSpecialStay();
	}
	public virtual void FireSpecialStop()
	{
		GetIWeapon();
		if (weaponInterface != null) weaponInterface.FireSpecialStop();
	}
	public virtual void Reload()
	{
		GetIWeapon();
		if (weaponInterface != null) weaponInterface.Reload();
	}
	public virtual void Equip()
	{
		GetIWeapon();
		if (weaponInterface != null) weaponInterface.Equip();
	}
	public virtual void Unequip()
	{
		GetIWeapon();
		if (weaponInterface != null) weaponInterface.Unequip();
	}
	/// <summary>
	/// Returns null both when the slot has no IWeapon and when the weapon itself reports no stats.
	/// </summary>
	public virtual string GetStats() {
		GetIWeapon();
		if (weaponInterface != null) return weaponInterface.GetStats();
		return null;
	}
	public virtual void WeaponReset()
	{
		GetIWeapon();
		if (weaponInterface != null) weaponInterface.WeaponReset();
	}
}
