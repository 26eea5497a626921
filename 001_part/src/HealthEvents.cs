using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class HealthEvents
{
	public UnityEvent onReset;

	public UnityEvent onDeath;

	public UnityEventFloat onDamage;

	public UnityEvent onSubobjectsDead;

	public GameObject damageParticles;

	public GameObject damageSound;

	public GameObject deathSound;

	internal GameObject psRef;

	internal GameObject sndRef;

	internal ParticleSystem ps;

	internal AudioSource snd;

	internal DamageSoundRandomizer sndRand;

	internal DamageSoundRandomizer deathSoundRef;

	public virtual void OnReset()
	{
		if (!RuntimeServices.EqualityOperator(onReset, null))
		{
			onReset.Invoke();
		}
	}

	/// <summary>
	/// The death sound plays before onDeath listeners run.
	/// </summary>
	public virtual void OnDeath()
	{
		if ((UnityEngine.Object)deathSoundRef != (UnityEngine.Object)null)
		{
			deathSoundRef.PlayDeath();
		}
		if (!RuntimeServices.EqualityOperator(onDeath, null))
		{
			onDeath.Invoke();
		}
	}

	/// <summary>
	/// Listeners are invoked first, then particles and sound.
	/// </summary>
	public virtual void OnDamage(float amount)
	{
		if (!RuntimeServices.EqualityOperator(onDamage, null))
		{
			onDamage.Invoke(amount);
		}
		if ((UnityEngine.Object)ps != (UnityEngine.Object)null)
		{
			ps.Play();
		}
		// A randomizer takes precedence: the plain AudioSource plays only when no randomizer was
		// found.
		if ((UnityEngine.Object)sndRand != (UnityEngine.Object)null)
		{
			sndRand.Play();
		}
		if ((UnityEngine.Object)snd != (UnityEngine.Object)null && (UnityEngine.Object)sndRand == (UnityEngine.Object)null)
		{
			snd.Play();
		}
	}

	public virtual void OnSubobjectsDead()
	{
		if (!RuntimeServices.EqualityOperator(onSubobjectsDead, null))
		{
			onSubobjectsDead.Invoke();
		}
	}

	/// <summary>
	/// Call once per object; each call spawns new children and overwrites the stored references.
	/// </summary>
	public virtual void InstantiateDamageObject(Transform parentTransform)
	{
		if ((UnityEngine.Object)damageParticles != (UnityEngine.Object)null)
		{
			psRef = (GameObject)UnityEngine.Object.Instantiate(damageParticles, parentTransform.position, parentTransform.rotation);
			// Parenting makes the effects follow and be destroyed with the object.
			psRef.transform.parent = parentTransform;
			ps = (ParticleSystem)psRef.GetComponent(typeof(ParticleSystem));
		}
		if ((UnityEngine.Object)damageSound != (UnityEngine.Object)null)
		{
			sndRef = (GameObject)UnityEngine.Object.Instantiate(damageSound, parentTransform.position, parentTransform.rotation);
			sndRef.transform.parent = parentTransform;
			AudioSource audioSource = (AudioSource)sndRef.GetComponent(typeof(AudioSource));
			DamageSoundRandomizer randomizer = (DamageSoundRandomizer)sndRef.GetComponent(typeof(DamageSoundRandomizer));
			// Null checks keep an earlier reference if the prefab lacks the component.
			if ((UnityEngine.Object)randomizer != (UnityEngine.Object)null)
			{
				sndRand = randomizer;
			}
			if ((UnityEngine.Object)audioSource != (UnityEngine.Object)null)
			{
				snd = audioSource;
			}
		}
		if ((UnityEngine.Object)deathSound != (UnityEngine.Object)null)
		{
			// Only the randomizer is kept; a death sound prefab without one never plays.
			GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(deathSound, parentTransform.position, parentTransform.rotation);
			gameObject.transform.parent = parentTransform;
			DamageSoundRandomizer deathRandomizer = (DamageSoundRandomizer)gameObject.GetComponent(typeof(DamageSoundRandomizer));
			if ((UnityEngine.Object)deathRandomizer != (UnityEngine.Object)null)
			{
				deathSoundRef = deathRandomizer;
			}
		}
	}
}
