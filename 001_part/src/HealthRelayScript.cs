/*
 * Forwards both damage calls unchanged to its HealthRelay field.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class HealthRelayScript : MonoBehaviour, IDamageable
{
	// Reference
	public HealthRelay relay;
	
	public virtual void Damage(float a)
	{
		relay.Damage(a);
	}
	
	public virtual void DamageBypass(float a)
	{
		relay.DamageBypass(a);
	}
}
