// Stand-in for Unity's ParticleSystem: emits at emissionRate and moves particles straight ahead, not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ParticleSystemSimulationSpace { Local, World }

	public class ParticleSystem : Component
	{
		public struct Particle
		{
			public Vector3 position, velocity;
			public float size, remainingLifetime;
		}

		public int maxParticles = 1000;
		public float emissionRate = 10f, startSpeed = 5f, startLifetime = 5f, startSize = 1f;
		public ParticleSystemSimulationSpace simulationSpace;
		[NonSerialized] List<Particle> live;
		[NonSerialized] float due;
		[NonSerialized] bool playing;

		List<Particle> Live { get { return live ?? (live = new List<Particle>()); } }
		public bool isPlaying { get { return playing; } }

		public void Play(bool withChildren = true) { foreach (ParticleSystem p in Systems(withChildren)) p.playing = true; }
		public void Stop(bool withChildren = true) { foreach (ParticleSystem p in Systems(withChildren)) { p.playing = false; p.due = 0f; } }
		ParticleSystem[] Systems(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }

		/// <summary>
		/// Every particle starts at the system's origin and heads straight forward at startSpeed,
		/// whereas Unity's default cone shape spreads new particles over random directions.
		/// </summary>
		public void Emit(int count)
		{
			bool world = simulationSpace == ParticleSystemSimulationSpace.World;
			for (int i = 0; i < count && Live.Count < maxParticles; i++)
				Live.Add(new Particle { position = world ? transform.position : Vector3.zero, size = startSize, remainingLifetime = startLifetime,
					velocity = (world ? transform.forward : Vector3.forward) * startSpeed });
		}

		public int GetParticles(Particle[] particles)
		{
			int n = Math.Min(particles.Length, Live.Count);
			Live.CopyTo(0, particles, 0, n);
			return n;
		}

		void Update()
		{
			float dt = Time.deltaTime;
			for (int i = Live.Count - 1; i >= 0; i--)
			{
				Particle p = Live[i];
				p.remainingLifetime -= dt;
				p.position += p.velocity * dt;
				if (p.remainingLifetime <= 0f) Live.RemoveAt(i); else Live[i] = p;
			}
			if (!playing) return;
			due += emissionRate * dt;
			int n = (int)due;
			due -= n;
			Emit(n);
		}
	}
}
