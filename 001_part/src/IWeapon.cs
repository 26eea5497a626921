	/*
	 * Contract for a weapon with start, stay and stop calls for three fire modes, plus reload,
	 * equip, unequip, stats and reset.
	 */
	using UnityEngine;
	
	public interface IWeapon {
		void FirePrimaryStart();

		void FirePrimaryStay();
		
		void FirePrimaryStop();

		void FireSecondaryStart();

		void FireSecondaryStay();
		
		void FireSecondaryStop();
		
		void FireSpecialStart();

		void FireSpecialStay();
		
		void FireSpecialStop();
		
		void Reload();
		
		void Equip();
		
		void Unequip();
		
		string GetStats();
		
		void WeaponReset();
	}
