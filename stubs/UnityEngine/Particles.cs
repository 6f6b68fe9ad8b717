// Engine stand-in (UnityEngine): particles. The legacy ParticleEmitter carries gameplay: Emit spawns particles
// that fly with localVelocity in the emitter's rotation, and a particle that reaches an enabled Collider on a
// layer in collidesWith calls OnParticleCollision(the emitter's GameObject) on that collider's object.
// ParticleSystem keeps the particles it emits (position, velocity, lifetime) and is otherwise presentation.
using System.Collections.Generic;

namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		internal struct Flying { public Vector3 position, velocity; public float energy; }
		List<Flying> flying = new List<Flying>();

		public bool enabled { get; set; } = true;
		public bool emit { get; set; }
		public float minEmission { get; set; }
		public float maxEmission { get; set; }
		public float minSize { get; set; }
		public float maxSize { get; set; }
		public float minEnergy { get; set; } = 3f;
		public float maxEnergy { get; set; } = 3f;
		public Vector3 localVelocity { get; set; }
		public Vector3 worldVelocity { get; set; }
		/// <summary>Scene data: the layers its particles collide with (Unity's WorldParticleCollider); all by default.</summary>
		public int collidesWith = ~0;
		public int particleCount { get { return flying.Count; } }

		public void Emit(int count)
		{
			for (int i = 0; i < count; i++)
				flying.Add(new Flying
				{
					position = transform.position,
					velocity = transform.rotation * localVelocity + worldVelocity,
					energy = Random.Range(minEnergy, maxEnergy)
				});
		}

		internal override void OnCloned(Component original) { flying = new List<Flying>(); }

		internal void Simulate(float dt)
		{
			if (flying.Count == 0 || dt <= 0f) return;
			Collider[] colliders = Physics.Snapshot();
			for (int i = 0; i < flying.Count; i++)
			{
				Flying p = flying[i];
				p.energy -= dt;
				Vector3 next = p.position + p.velocity * dt;
				Collider hit = p.energy > 0 ? Physics.FirstAlong(colliders, p.position, next, collidesWith) : null;
				if (p.energy <= 0 || hit != null)
				{
					flying.RemoveAt(i--);
					if (hit != null) hit.gameObject.SendMessage("OnParticleCollision", gameObject, SendMessageOptions.DontRequireReceiver);
					if (destroyed) return;
					continue;
				}
				p.position = next;
				flying[i] = p;
			}
		}
	}

	public class ParticleSystem : Component
	{
		public struct Particle
		{
			public Vector3 position { get; set; }
			public Vector3 velocity { get; set; }
			public float remainingLifetime { get; set; }
			public float startLifetime { get; set; }
		}

		List<Particle> particles = new List<Particle>();
		public bool isPlaying { get; private set; }
		public float startSpeed { get; set; } = 5f;
		public float startLifetime { get; set; } = 5f;
		/// <summary>Scene data: particles emitted per second while playing.</summary>
		public float emissionRate { get; set; }
		float owed;
		public int particleCount { get { return particles.Count; } }

		/// <summary>
		/// Only this system starts playing; Unity's Play also starts child systems by default.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		/// <summary>
		/// Every particle starts at the transform's position, heading along its forward axis at
		/// startSpeed, with no spread such as Unity's shape settings give.
		/// </summary>
		public void Emit(int count)
		{
			for (int i = 0; i < count; i++)
				particles.Add(new Particle
				{
					position = transform.position,
					velocity = transform.rotation * Vector3.forward * startSpeed,
					remainingLifetime = startLifetime,
					startLifetime = startLifetime
				});
		}
		public int GetParticles(Particle[] into)
		{
			int n = System.Math.Min(into.Length, particles.Count);
			for (int i = 0; i < n; i++) into[i] = particles[i];
			return n;
		}
		public void SetParticles(Particle[] from, int size)
		{
			particles.Clear();
			for (int i = 0; i < size && i < from.Length; i++) particles.Add(from[i]);
		}

		internal override void OnCloned(Component original) { particles = new List<Particle>(); }

		internal void Simulate(float dt)
		{
			if (isPlaying && emissionRate > 0f)
			{
				owed += emissionRate * dt;
				Emit((int)owed);
				owed -= (int)owed;
			}
			for (int i = 0; i < particles.Count; i++)
			{
				Particle p = particles[i];
				p.remainingLifetime -= dt;
				if (p.remainingLifetime <= 0) { particles.RemoveAt(i--); continue; }
				p.position += p.velocity * dt;
				particles[i] = p;
			}
		}
	}
}
