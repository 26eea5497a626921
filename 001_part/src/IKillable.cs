	using UnityEngine;
	
	/*
	Interface to kill/destroy entities.
	
	*/
	
	public interface IKillable {
		/// <summary>
		/// Also declares Damage and DamageBypass, matching IDamageable.
		/// </summary>
		void Death();
		
		void Reset();
		
		void Damage(float amount);
		
		void DamageBypass(float amount);
	}
