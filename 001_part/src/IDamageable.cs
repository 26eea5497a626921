	/*
	 * Contract for things that take damage, with two separate damage entry points.
	 */
	using UnityEngine;
	
	public interface IDamageable {
		void Damage(float amount);
		
		void DamageBypass(float amount);
	}
