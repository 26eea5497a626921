/*
 * A melee weapon where a primary press opens an attack window lasting one shootCooldown run. While
 * isAttacking is set, each DamageCheck call with a collider plays the explosion from this object
 * toward it, damages it if it is IDamageable, and raises onHit. The timer's completion listener
 * added in Awake closes the window.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class Weapon_Melee : MonoBehaviour, IWeapon
{
	public bool safety;
		
	public bool automatic;
	public GeneralTimer shootCooldown;

	public Damager damager;
	
	public Explosion explosion;
	
	public bool isAttacking;
	
	public UnityEvent onMelee;
	public UnityEvent onHit;
	
	public void Awake() {
		shootCooldown.timerEvents.onComplete.AddListener(MeleeAttackStop);
	}
	public void Update() {
		if (Input.GetMouseButton(0) && automatic) {
    	}
    	
    	if (Input.GetMouseButtonDown(0) && !automatic) {
    	}
	}
	public void FirePrimaryStart() {
		MeleeAttackStart();
	}
	public void FirePrimaryStay() {
	}
	public void FirePrimaryStop() {
	}
	public void FireSecondaryStart() {
	}
	public void FireSecondaryStay() {
	}
	public void FireSecondaryStop() {
	}
	public void FireSpecialStart() {
	}
	public void FireSpecialStay() {
	}
	public void FireSpecialStop() {
	}
	public void Reload() {
	}
	public void Equip() {
	}
	public void Unequip() {
	}
	public string GetStats() {
		return null;
	}
	
	/// <summary>
	/// Nothing clears isAttacking on a hit, so every call within one window, even for the same
	/// collider, deals damage again.
	/// </summary>
	public void DamageCheck(Collider obj) { 
		if (isAttacking) {
			Transform trans = GetComponent(typeof(Transform)) as Transform;
			Transform destTransform = obj.GetComponent(typeof(Transform)) as Transform;
			
			IDamageable damageable = obj.GetComponent(typeof(IDamageable)) as IDamageable;
			
			explosion.ExplodeSingle(trans, destTransform);
			
			if (damageable != null) damager.ApplyDamage(damageable);
			if (onHit != null) onHit.Invoke();
		}
	}
	
	/// <summary>
	/// Presses while the timer runs are ignored, so attack window and cooldown are the same length.
	/// </summary>
	public void MeleeAttackStart() {
		if (!shootCooldown.state) {
			isAttacking = true;
			if (onMelee != null) onMelee.Invoke();
			shootCooldown.StartTimer(this);
		}
	}
	
	public void MeleeAttackStop() {
		isAttacking = false;
	}
	/// <summary>
	/// Clears isAttacking directly rather than relying on the timer's completion listener after the
	/// cancel.
	/// </summary>
	public void WeaponReset() {
		shootCooldown.Cancel();
		MeleeAttackStop();
	}
}
