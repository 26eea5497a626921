/*
 * Groups the inspector-set events and effect prefabs for a health component and fires them on
 * reset, damage, death and sub-object death. InstantiateDamageObject must run first: it spawns the
 * particle, damage-sound and death-sound prefabs as children of the given transform and caches
 * their ParticleSystem, AudioSource and DamageSoundRandomizer components in the internal fields.
 * The handlers then play whichever cached effects exist and invoke the matching UnityEvents,
 * skipping any that are null.
 */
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

	public virtual void OnDeath()
	{
		if (deathSoundRef != null)
		{
			deathSoundRef.PlayDeath();
		}
		if (!RuntimeServices.EqualityOperator(onDeath, null))
		{
			onDeath.Invoke();
		}
	}

	public virtual void OnDamage(float amount)
	{
		if (!RuntimeServices.EqualityOperator(onDamage, null))
		{
			onDamage.Invoke(amount);
		}
		if (ps != null)
		{
			ps.Play();
		}
		if (sndRand != null)
		{
			sndRand.Play();
		}
		// The plain AudioSource plays only when no randomizer was found, so a damage sound prefab
		// carrying both components is not played twice.
		if (snd != null && sndRand == null)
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

	public virtual void InstantiateDamageObject(Transform parentTransform)
	{
		if (damageParticles != null)
		{
			psRef = (GameObject)UnityEngine.Object.Instantiate(damageParticles, parentTransform.position, parentTransform.rotation);
			psRef.transform.parent = parentTransform;
			ps = (ParticleSystem)psRef.GetComponent(typeof(ParticleSystem));
		}
		if (damageSound != null)
		{
			sndRef = (GameObject)UnityEngine.Object.Instantiate(damageSound, parentTransform.position, parentTransform.rotation);
			sndRef.transform.parent = parentTransform;
			AudioSource audioSource = (AudioSource)sndRef.GetComponent(typeof(AudioSource));
			DamageSoundRandomizer randomizer = (DamageSoundRandomizer)sndRef.GetComponent(typeof(DamageSoundRandomizer));
			// Each cache field is set only when its component exists, so on a repeated call a
			// previously cached value stays if the new instance lacks that component.
			if (randomizer != null)
			{
				sndRand = randomizer;
			}
			if (audioSource != null)
			{
				snd = audioSource;
			}
		}
		if (deathSound != null)
		{
			GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(deathSound, parentTransform.position, parentTransform.rotation);
			gameObject.transform.parent = parentTransform;
			DamageSoundRandomizer deathRandomizer = (DamageSoundRandomizer)gameObject.GetComponent(typeof(DamageSoundRandomizer));
			if (deathRandomizer != null)
			{
				deathSoundRef = deathRandomizer;
			}
		}
	}
}
