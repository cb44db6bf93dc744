/*
 * Emits rings of particles that move outward from a shared centre and fade by curves, using a pool
 * of RingsAmount rings built in construct. Each ring is an empty container holding
 * ParticlesPerRing copies of ParticlePrefab, each turned by an equal share of a full turn. process
 * resets the world rotation and activates the first inactive ring whenever the interval timer has
 * run out. It then places every child of each active ring by that ring's age, and a ring returns
 * to the pool when its age reaches Duration.
 */
using UnityEngine;

public class AttractionFieldComplex : Proto
{
    public class ParticleRing
    {
        public Transform RingTransform;
        public float TimeAlive = 0f;

        public ParticleRing(string name, int capacity, GameObject particlePrefab, bool doActivate = false)
        {
            // Each child is turned by its share of 360 degrees. With 8 particles they are 45
            // degrees apart, so particle i faces 45·i degrees.
            float angleDegPer = 360f / capacity;

            RingTransform = new GameObject().transform;
            RingTransform.name = name;
            RingTransform.gameObject.SetActive(doActivate);

            for (int i = 0; i < capacity; i++)
            {
                GameObject go = (GameObject)UnityEngine.Object.Instantiate(particlePrefab);
                go.transform.parent = RingTransform;
                go.transform.localPosition = Vector3.zero;
                go.transform.Rotate(0, 0, angleDegPer * i);
            }

            reset();
        }

        public void reset()
        {
            TimeAlive = 0;
        }
    }

    public GameObject ParticlePrefab; // Particle sprite
    public Transform ParticleGroup; // Ring container
    public int ParticlesPerRing;
    public int RingsAmount;
    public float RadiusStart; // Initial position for R = 0
    public float RadiusEnd; // Final position for R = 1
    public float Duration; // Total particle life time
    public AnimationCurve ParticleLifetimeAlpha; //  Alpha: 1 -> 0
    public AnimationCurve ParticleLifetimeScale; // Scale: 1 -> 0

    private ParticleRing[] Rings;
    private float Frequency;
    private float FrequencyTimeLeft;

    public override void construct()
    {
        // With Duration 3 and 6 rings, a new ring starts every 0.5 s, so the pool is just large
        // enough for a continuous stream.
        Frequency = Duration / RingsAmount;
        FrequencyTimeLeft = 0;

        constructParticleSystem();
    }

    public override void process()
    {
        resetAbsoluteRotation();

        // There is no Generate switch here, so emission runs on every process call. If no ring is
        // free, the timer stays spent and the next frame retries.
        if (FrequencyTimeLeft <= 0)
        {
            ParticleRing ring = getFreeRing();
            if (ring != null)
            {
                ring.RingTransform.gameObject.SetActive(true);
                FrequencyTimeLeft = Frequency;
            }
        }
        else
        {
            FrequencyTimeLeft -= Time.deltaTime;
        }

        moveActiveParticles();
    }

    private void constructParticleSystem()
    {
        Rings = new ParticleRing[RingsAmount];

        for (int aRingNumber = 0; aRingNumber < RingsAmount; aRingNumber++)
        {
            Rings[aRingNumber] = new ParticleRing("Ring" + aRingNumber, ParticlesPerRing, ParticlePrefab);
            Rings[aRingNumber].RingTransform.parent = ParticleGroup;
            Rings[aRingNumber].RingTransform.localPosition = Vector3.zero;
        }
    }

    private void moveActiveParticles()
    {
        // Uses the same angle step as the rotation given at construction, and children are created
        // in index order, so child i is placed along the direction it was turned to.
        float angleRadPer = 2 * Mathf.PI / ParticlesPerRing; // angles per ring

        foreach (ParticleRing ring in Rings)
        {
            if (ring.RingTransform.gameObject.activeSelf)
            {
                float r = ring.TimeAlive / Duration;
                ring.TimeAlive += Time.deltaTime;

                if (ring.TimeAlive >= Duration)
                {
                    ring.TimeAlive = Duration;
                    ring.RingTransform.gameObject.SetActive(false);
                    ring.reset();
                }

                for (int aChildNumber = 0; aChildNumber < ring.RingTransform.childCount; aChildNumber++)
                {
                    GameObject child = ring.RingTransform.GetChild(aChildNumber).gameObject;
                    float cos = Mathf.Cos(angleRadPer * aChildNumber);
                    float sin = Mathf.Sin(angleRadPer * aChildNumber);
                    // The radius grows linearly from RadiusStart to RadiusEnd with r. For example,
                    // RadiusStart 1, RadiusEnd 3 and r 0.5 give radius 2, so child 2 of 8 (90
                    // degrees) sits at (0, 2).
                    float xRadial = cos * RadiusStart + cos * r * (RadiusEnd - RadiusStart); // Radial
                    float yRadial = sin * RadiusStart + sin * r * (RadiusEnd - RadiusStart); // Transversal
                    child.transform.localPosition = new Vector3(xRadial, yRadial, 0);
                    // Only the material alpha is replaced; the prefab's own RGB is kept.
                    child.renderer.material.color = new Color(child.renderer.material.color.r, child.renderer.material.color.g, child.renderer.material.color.b, ParticleLifetimeAlpha.Evaluate(r));
                    child.transform.localScale = new Vector3(ParticleLifetimeScale.Evaluate(r), ParticleLifetimeScale.Evaluate(r), 1);
                }
            }
        }
    }

    private ParticleRing getFreeRing()
    {
        foreach (ParticleRing aRing in Rings)
        {
            if (!aRing.RingTransform.gameObject.activeSelf)
                return aRing;
        }

        return null;
    }

    public void resetAbsoluteRotation()
    {
        transform.rotation = Quaternion.identity;
    }

}
