/*
 * Controls one projectile's life: on each enable it restarts a minimum-detonation timer and, if
 * limitLife is set, a lifetime timer whose completion calls Death. Hits go through TriggerDeath,
 * which damages any IDamageable on the collider and then destroys the projectile through the
 * Destruction settings.
 */
using UnityEngine; 

[System.Serializable]
public class GenericProjectile : MonoBehaviour
{
	public Damager damage;
	public Destruction destruction;
	public GeneralTimer minDetonateTime;

	public bool limitLife = false;
	public GeneralTimer limitLifeTimer;

	public virtual void Awake () 
	{
		destruction.Awake ();
	}

	public virtual void OnEnable () 
	{
		// Cancelling before starting lets a re-enabled projectile begin with fresh timers.
		minDetonateTime.CancelTimer ();
		minDetonateTime.StartTimer (this);

		if (limitLife) 
		{
			limitLifeTimer.CancelTimer ();
			limitLifeTimer.StartTimer (this);
			limitLifeTimer.onComplete = Death;
		}
	}

	public virtual void OnDisable () 
	{
		// Only direct children receive the message; deeper descendants are not reached by this
		// loop.
		foreach (Transform t in transform) t.gameObject.SendMessage ("OnDisable", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void TriggerDeath (Collider c) 
	{
		var dmg = c.GetComponent (typeof (IDamageable)) as IDamageable;
		if (dmg != null) damage.ApplyDamage (dmg);
		Death ();
	}

	public virtual void SetDamage (Damager d) 
	{
		damage = d;
	}

	public virtual void Death () 
	{
		destruction.Death (gameObject);
	}

	public virtual void AutoDestruct () 
	{
		// While the minimum-detonation timer is running, the call does nothing.
		if (!minDetonateTime.state) destruction.Death (gameObject);
	}

	public virtual void OnDrawGizmos () 
	{
		Gizmos.color = Color.blue;
		// Draws the explosion radius so it can be sized in the editor.
		Gizmos.DrawWireSphere (transform.position, destruction.explosion.radius);
	}
}
