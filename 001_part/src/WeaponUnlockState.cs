using UnityEngine;

/// <summary>
/// Holds the unlock flag of its weapon slot; Weapon_Selector.GetAvailableWeapons writes it.
/// </summary>
public class WeaponUnlockState : MonoBehaviour
{
	public bool unlocked;
}
