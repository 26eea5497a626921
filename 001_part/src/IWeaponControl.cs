	/*
	 * Weapon control contract with only start and stop for each fire mode, plus reload, equip and
	 * stats.
	 */
	using UnityEngine;
	
	public interface IWeaponControl {
		void FirePrimaryStart();
		
		void FirePrimaryStop();
		
		void FireSecondaryStart();
		
		void FireSecondaryStop();
		
		void FireSpecialStart();
		
		void FireSpecialStop();
		
		void Reload();
		
		void Equip();
		
		void Unequip();
		
		string GetStats();
	}
