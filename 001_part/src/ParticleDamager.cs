using System;
using UnityEngine;

[Serializable]
public class ParticleDamager				
{	
	public float particleRadius				= 1.0f;
	public Damager damage;
	public LayerMask damageMask;
	
	public virtual void ParticleApplyDamage(ParticleSystem myPS)
	{
		// Initialize array
		ParticleSystem.Particle[] m_Particles	= new ParticleSystem.Particle[myPS.maxParticles];
		
		// Get the number of particles
		int count = myPS.GetParticles(m_Particles);

		// Loop through each particle
		for (int i = 0; i < count ; i++)
		{
			Vector3 partPos		= m_Particles[i].position;
			// In local simulation particle positions are relative to the system, so they are
			// turned into world space before the overlap test.
			if (myPS.simulationSpace == ParticleSystemSimulationSpace.Local)
				partPos		= ((Transform)myPS.GetComponent(typeof(Transform))).TransformPoint(m_Particles[i].position);
			
			// Isolate particles
			Collider[] hitColliders		= Physics.OverlapSphere(partPos, m_Particles[i].size * 0.5f, damageMask);
			for (int j = 0; j < hitColliders.Length; j++)
			{
				// Get health behavior
				IDamageable health		= (IDamageable)hitColliders[j].GetComponent(typeof(IDamageable));
				
				// Apply damage
				if (health != null) damage.ApplyDamage(health); // Many components with IDamageable will cause multiple damage
			}
		}
	}
	
	/// <summary>
	/// Editor preview that uses the same radius and space conversion as the damage pass.
	/// </summary>
	public virtual void OnDrawGizmos(ParticleSystem myPS)
	{
		// Initialize array
		ParticleSystem.Particle[] m_Particles	= new ParticleSystem.Particle[myPS.maxParticles];
		
		// Get the number of particles
		int count = myPS.GetParticles(m_Particles);

		// Loop through each particle
		// Draw gizmos based on damage radius
		for (int i = 0; i < count ; i++)
		{
			Vector3 partPos		= m_Particles[i].position;
			if (myPS.simulationSpace == ParticleSystemSimulationSpace.Local)
				partPos		= ((Transform)myPS.GetComponent(typeof(Transform))).TransformPoint(m_Particles[i].position);
			Gizmos.DrawWireSphere(partPos, m_Particles[i].size * 0.5f);
		}
	}
}
