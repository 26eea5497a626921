/*
 * A continuous beam weapon built on the energy base class, whose fireState, overheated, safety and
 * firespot it reads. Input only sets or clears fireState, and the LaserCycle coroutine does the
 * work each frame. While firing it raycasts from firespot, draws the beam to the hit point or a
 * fixed length, and deals damage through damager whenever damageTimer is idle. OnEnable starts the
 * coroutines, so the weapon only acts while its object is active.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class Weapon_LaserBeam : Weapon_EnergyBase, IWeapon
{
	[Tooltip("laserSource indicates where the actual laser beam starts from")]
	[Space(7)]
	[Header("Laser Settings")]
	public Transform laserStart;
	public Transform laserEnd;

	public LineRenderer laser;

	public LensFlare flareStart;

	public AudioSource laserSound;

	public LaserSparksControl laserSparksControl;

	public LayerMask layerMask;
	
	public Damager damager;
	
	public GeneralTimer damageTimer;
	
	/// <summary>
	/// Unity stops a GameObject's coroutines when it is deactivated, so each activation starts a
	/// single fresh set of these loops.
	/// </summary>
	public void OnEnable() {
		StartCoroutine(AmmoConsumptionCycle());
		StartCoroutine(DamageCycle());
		StartCoroutine(LaserCycle());
	}
	
	public void Start ()
	{
	}
	
	public void Update()
  	{
    	if ( Input.GetMouseButton(0))
    	{
    	}
    	if ( Input.GetMouseButtonUp(0))
    	{
		}
  	}
  	
  	/// <summary>
  	/// Only the primary start and stop matter here. Holding fire needs no per-frame call, because
  	/// LaserCycle keeps firing while fireState stays true.
  	/// </summary>
  	public void FirePrimaryStart() {
  		ShootStart();
	}
	public void FirePrimaryStay() {
	}
	public void FirePrimaryStop() {
		ShootStop();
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
	/// Cancelling the damage cooldown lets the first frame of the next shot deal damage at once.
	/// </summary>
	public override void WeaponReset () {
		Debug.Log("Weapon Laser Reset");
		base.WeaponReset();
		damageTimer.Cancel();
	}
  	
  	
  	/// <summary>
  	/// A start request while overheated is ignored and leaves fireState as it was. ShootStop clears
  	/// the flag unconditionally.
  	/// </summary>
  	public virtual void ShootStart() {
  		if (!overheated) {
	  		if (!fireState) {
	  		}
	  		fireState = true;
	  	}
  	}
  	public virtual void ShootStop() {
  		fireState = false;
  	}
  

  	
  	public virtual IEnumerator LaserCycle() {
  		while ( true) {
  			
  			// When paused with fireState set and safety off, neither branch runs. The beam then
  			// stays frozen in its last drawn state until time resumes or firing stops.
  			if (fireState && Time.timeScale > 0 && !safety) {
  				EnableLaser();
  				RaycastHit hit = DoRaycast();
  				
  				LaserVFX(hit);
  				
  				// Damage is spaced by the timer's duration. The first firing frame damages and
  				// starts the timer, and later frames skip damage until it ends. Missing still
  				// restarts the timer, so sweeping onto a target can wait up to one full cooldown.
  				if (!damageTimer.state) {
  					if (hit.collider != null) {
  						IDamageable damageable = hit.collider.GetComponent(typeof(IDamageable)) as IDamageable;
  						if (damageable != null) damager.ApplyDamage(damageable);
  					}
  					// Start the cooldown again
  					damageTimer.StartTimer(this);
  				}
  			}
  			
  			
  			if ( !fireState || safety) {
  				DisableLaser();
  				// Clearing the cooldown on release means each new press damages on its first
  				// frame.
  				if (damageTimer.state) damageTimer.CancelTimer();
  			}
  			
  			
  			yield return null;	
  		}
  	}
  	
  	public virtual IEnumerator DamageCycle() {
  		while (true) {
	  		if (fireState) {
	  			RaycastHit hit = DoRaycast();
	  		}
	  		
	  		yield return new WaitForSeconds(0.05f);
	  	}
  	}
  	
  	/// <summary>
  	/// Reaches 2000 units through layerMask. On a miss the returned hit is default, so its collider
  	/// is null, which is how callers tell the cases apart.
  	/// </summary>
  	public virtual RaycastHit DoRaycast () {
  		RaycastHit hit;
  		Physics.Raycast(firespot.position, firespot.forward, out hit, 2000f, layerMask);
  		
  		return hit;
  	}
  	
  	public virtual void EnableLaser() {
  		laser.enabled = true;
  		flareStart.enabled = true;
  		laserSound.enabled = true;
		laserSparksControl.EnableLaser();
  	}
  	
  	public virtual void DisableLaser() {
  		laser.enabled = false;
  		flareStart.enabled = false;
  		laserSound.enabled = false;
		laserSparksControl.DisableLaser();
  	}
  	
  	/// <summary>
  	/// The texture's x scale is half the hit distance, so a hit at 20 units tiles the texture 10
  	/// times. On a miss the drawn length is used instead.
  	/// </summary>
  	public virtual void LaserVFX(RaycastHit hit) {
  		// The beam ends exactly at the hit point, and its far end copies firespot's rotation so
  		// the sparks at laserEnd face along the shot.
  		if (hit.collider != null) {
  			laserEnd.position = hit.point; 
  			laserEnd.rotation = firespot.rotation;
  			
  			laser.SetPosition(0, laserStart.position);
  			laser.SetPosition(1, laserEnd.position);
  			
	        laser.material.SetTextureScale("_MainTex", new Vector2(hit.distance * 0.5f, 1));
	        
	        if (laserSparksControl != null) laserSparksControl.UpdateLaser();
	        
	        Color hitColor = laser.material.GetColor("_TintColor");
	        // Only alpha is replaced with a random value each frame, making the beam flicker while
	        // keeping its tint.
	        Color newHitColor = new Color(hitColor.r, hitColor.g, hitColor.b, Random.Range(0f, 1.0f));
	        laser.material.SetColor("_TintColor", newHitColor);
  		}
  		
  		// On a miss the end point is 100 units along firespot's local z axis. It goes through
  		// TransformPoint, so firespot's scale changes the drawn world length, though the ray
  		// itself reached 2000 units.
  		if (hit.collider == null) {
  			float rayLength = 100;
  			laserEnd.position = firespot.TransformPoint(new Vector3(0, 0, rayLength));
  			laserEnd.rotation = firespot.rotation;
  			
  			laser.SetPosition(0, laserStart.position);
  			laser.SetPosition(1, laserEnd.position);
  			
	        laser.material.SetTextureScale("_MainTex", new Vector2(rayLength * 0.5f, 1));
	        
	        if (laserSparksControl != null) laserSparksControl.UpdateLaser();
	        
	        Color hitColor = laser.material.GetColor("_TintColor");
	        Color newHitColor = new Color(hitColor.r, hitColor.g, hitColor.b, Random.Range(0f, 1.0f));
	        laser.material.SetColor("_TintColor", newHitColor);
  		}
  		
  	}
}
