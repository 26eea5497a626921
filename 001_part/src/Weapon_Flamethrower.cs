/*
 * Flamethrower built on Weapon_EnergyBase. Awake instantiates a particle system under the
 * firespot. Each frame, Update applies particle damage on the damageDelay timer and shows or hides
 * the flame, lights and sound to match fireState. Ammo and overheat come from the inherited
 * coroutine. When AmmoConsume overheats the weapon it clears fireState, and FireCycle turns the
 * flame off on the next frame.
 */
using UnityEngine; 

[System.Serializable]
public class Weapon_Flamethrower : Weapon_EnergyBase, IWeapon
{
	[Tooltip ("the prefab of the particle system to be used")]
	[Space (7)]
	[Header ("Flamethrower Settings")]
	public GameObject firePS;
	/// <summary>
	/// Taken from the instantiated firePS in InstantiateFire; EnableFlamethrower and DamageCycle
	/// use it.
	/// </summary>
	internal ParticleSystem fireParticles;
	public GeneralTimer damageDelay;
	public ParticleDamager damage;
	public Light[] fireLight;
	public AudioSource fireSound;

	public virtual void Awake ()
	{
		InstantiateFire ();
	}

	public override void OnEnable () 
	{
		StartCoroutine (AmmoConsumptionCycle ());
	}

	public virtual void InstantiateFire () 
	{
		var fire = Instantiate(firePS, this.firespot.position, this.firespot.rotation) as GameObject;
		// Parenting to firespot keeps the flame at the muzzle as the weapon moves.
		fire.transform.parent = firespot;
		fireParticles = fire.GetComponent (typeof(ParticleSystem)) as ParticleSystem;
	}

	public virtual void Start () 
	{
	}

	public override void Update () 
	{
		// Damage runs before the visuals, and it runs every time the delay is idle, even while
		// fireState is false.
		DamageCycle ();
		FireCycle ();
	}

	public override void FirePrimaryStart () 
	{
		ShootStart ();
	}

	public override void FirePrimaryStay () 
	{

	}

	public override void FirePrimaryStop () 
	{
		// fireState is cleared here and again in ShootStop.
		fireState = false;
		ShootStop ();
	}

	public override void FireSecondaryStart () 
	{

	}

	public override void FireSecondaryStay () 
	{

	}

	public override void FireSecondaryStop () 
	{

	}

	public override void FireSpecialStart () 
	{

	}

	public override void FireSpecialStay () 
	{

	}

	public override void FireSpecialStop () 
	{

	}

	public override void Reload () 
	{

	}

	public override void Equip () 
	{

	}

	public override void Unequip () 
	{

	}

	public override string GetStats () 
	{
		return null;
	}

	public override void WeaponReset () 
	{
		Debug.Log ("Weapon Flamethrower Reset");
		base.WeaponReset ();
		// Cancels the damage delay so the next DamageCycle can apply damage at once.
		damageDelay.Cancel ();
	}

	public virtual void ShootStart ()
	{
		// Firing cannot start while overheated, so the flame stays off until regen clears the
		// overheat.
		if (!overheated) 
		{
			if (fireState == false) 
			{
			}

			fireState = true;
		}
	}

	public virtual void ShootStop () 
	{ 
		fireState = false;
	}

	public virtual void FireCycle () 
	{
		// The flame state is set every frame rather than only on change, so it also follows
		// fireState cleared by AmmoConsume.
		if (fireState) EnableFlamethrower ();
		if (!fireState) DisableFlamethrower ();
	}

	public virtual void DamageCycle () 
	{
		if (!damageDelay.state)
		{
			// How much damage is dealt comes from the particles, through ParticleDamager.
			damage.ParticleApplyDamage (fireParticles);
			damageDelay.StartTimer (this);
		}
	}

	public virtual void EnableFlamethrower () 
	{
		fireParticles.Play (true);
		ToggleLights (true);
		fireSound.enabled = true;
		FlamethrowerVFX ();
	}

	public virtual void DisableFlamethrower () 
	{
		fireParticles.Stop ();
		ToggleLights (false);
		fireSound.enabled = false;
	}

	public virtual void FlamethrowerVFX () 
	{
		// The flicker stops while time is paused, so the lights hold their last values.
		if (Time.timeScale <= 0) return;

		for (int i = 0; i < fireLight.Length; i++) 
		{
			// Random intensity between 0 and 3.5 and range between 2 and 4 are set each frame the
			// flame is on.
			fireLight [i].intensity = Random.Range (0, 3.5f);
			fireLight [i].range = Random.Range (2f, 4f);
		}
	}

	public virtual void ToggleLights (bool state) 
	{
		for (int i = 0; i < fireLight.Length; i++) 
		{
			fireLight [i].enabled = state;
		}
	}
}
