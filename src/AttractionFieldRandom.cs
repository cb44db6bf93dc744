/*
 * Launches particles outward from fixed slots around a circle. construct builds Capacity inactive
 * particles, one per slot, each turned to its slot's angle. Every Frequency seconds, process
 * activates a random number of randomly chosen inactive slots, between MinParticlesGenerated and
 * MaxParticlesGenerated inclusive. moveActiveParticles then moves each active particle along its
 * slot direction and fades and scales it by AnimAlpha and AnimScale until its age reaches
 * Duration. FreeParticlesCount is bookkeeping shared by expiry and extraction, and it must equal
 * the number of inactive particles.
 */
using UnityEngine;

public class AttractionFieldRandom : Proto 
{
	public class Particle
	{
        public GameObject gameObject;
        public float TimeAlive = 0f;

        public Particle(GameObject prefab, bool doActivate = false)
        {
            gameObject = (GameObject)UnityEngine.Object.Instantiate(prefab);
            gameObject.SetActive(doActivate);
            reset();
        }

        public void reset()
        {
            TimeAlive = 0;
        }
	}

	public GameObject ParticlePrefab; // Particle sprite
	public Transform ParticleGroup; // Ring container
	public int Capacity;
	public float RadiusStart; // Initial position for R = 0
	public float RadiusEnd; // Final position for R = 1
	public float Duration; // Total particle life time
	public float Frequency;
	public int MinParticlesGenerated, MaxParticlesGenerated;
	public AnimationCurve AnimAlpha; //  Alpha: 1 -> 0
	public AnimationCurve AnimScale; // Scale: 1 -> 0

	private Particle[] Particles;
	private float FrequencyTimeLeft;
	/// <summary>
	/// Count of inactive particles. extractRandomInactiveParticle draws its index from this count,
	/// so it must stay in step with activeSelf.
	/// </summary>
	private int FreeParticlesCount;

	public override void construct()
	{
		FrequencyTimeLeft = 0;
		FreeParticlesCount = Capacity;

		constructParticleSystem();
	}

	public override void begin()
	{
	}

	public override void process()
	{
		resetAbsoluteRotation();

		if (FrequencyTimeLeft <= 0)
		{
			FrequencyTimeLeft = Frequency;

			// The int overload of Random.Range excludes its upper bound, hence the +1. With 1 and
			// 3, the count is 1, 2 or 3.
			int particlesToProduce = UnityEngine.Random.Range(MinParticlesGenerated, MaxParticlesGenerated + 1);

			for (int j = 0; j < particlesToProduce; j++)
			{
				Particle randomParticle = extractRandomInactiveParticle();

				// When every slot is busy, extraction returns null and this batch just produces
				// fewer particles.
				if (randomParticle != null)
                    randomParticle.gameObject.SetActive(true);
                else
                    Debug.LogWarning("Cannot extract particle");
			}
		}
		else
		{
			FrequencyTimeLeft -= Time.deltaTime;
		}

		moveActiveParticles();
	}

	private void moveActiveParticles()
	{
		float angleRadPer = 2 * Mathf.PI / Capacity; // angles per ring

		for (int i = 0; i < Capacity; i++)
		{
			if (Particles[i].gameObject.activeSelf)
			{
				float r = Particles[i].TimeAlive / Duration;
				Particles[i].TimeAlive += Time.deltaTime;

				if (Particles[i].TimeAlive >= Duration)
				{
					// An expired particle keeps its age at Duration. The age is cleared only when
					// the particle is extracted again.
					Particles[i].TimeAlive = Duration;
					Particles[i].gameObject.SetActive(false);
					FreeParticlesCount++;
				}

				float cos = Mathf.Cos(angleRadPer * i);
				float sin = Mathf.Sin(angleRadPer * i);
				float xRadial = cos * RadiusStart + cos * r * (RadiusEnd - RadiusStart); // Radial
				float yRadial = sin * RadiusStart + sin * r * (RadiusEnd - RadiusStart); // Transversal
				Particles[i].gameObject.transform.localPosition = new Vector3(xRadial, yRadial, 0);
				Particles[i].gameObject.renderer.material.color = new Color(Particles[i].gameObject.renderer.material.color.r, Particles[i].gameObject.renderer.material.color.g, Particles[i].gameObject.renderer.material.color.b, AnimAlpha.Evaluate(r));
				Particles[i].gameObject.transform.localScale = new Vector3(AnimScale.Evaluate(r), AnimScale.Evaluate(r), 1);
			}
		}
	}

	private void constructParticleSystem()
	{
		float angleDegPer = 360.0f / Capacity; // angles per ring

		Particles = new Particle[Capacity];

		for (int i = 0; i < Capacity; i++)
		{
			Particles[i] = new Particle(ParticlePrefab);
			Particles[i].gameObject.transform.parent = ParticleGroup;
			Particles[i].gameObject.transform.localPosition = Vector3.zero;
			Particles[i].gameObject.transform.Rotate(0, 0, angleDegPer * i);
			Particles[i].gameObject.SetActive(false);
		}
	}

	private Particle extractRandomInactiveParticle()
	{
		// Picks uniformly among inactive particles by drawing an ordinal and walking the array.
		// With 5 inactive particles and a draw of 3, the fourth inactive one in index order is
		// returned.
		int inactiveParticleIndex = UnityEngine.Random.Range(0, FreeParticlesCount);
		int c = 0;

		for (int i = 0; i < Capacity; i++)
		{
			if (!Particles[i].gameObject.activeSelf)
			{
				if (c == inactiveParticleIndex)
				{
                    Particles[i].reset();
					FreeParticlesCount--;
					return Particles[i];
				}

                c++;
			}
		}

        return null;
	}

	public void resetAbsoluteRotation()
	{
		gameObject.transform.rotation = Quaternion.identity;
	}

}
