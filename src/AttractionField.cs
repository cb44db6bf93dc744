/*
 * Emits expanding, fading ring sprites from a fixed pool. construct must run first: it works out
 * the emission interval and builds WaveCapacity inactive copies of WavePrefab under WaveGroup.
 * Each process call resets the world rotation and, while Generate is set, activates the first
 * inactive wave once the interval timer has run out. It then grows and fades every active wave by
 * its age, and a wave goes back to the pool when its age reaches Duration.
 */
using UnityEngine;

public class AttractionField : Proto
{
    public class Wave
    {
        public GameObject go;
        public float TimeAlive = 0f;

        public Wave(string name, GameObject wavePrefab, bool doActivate = false)
        {
            go = (GameObject)UnityEngine.Object.Instantiate(wavePrefab);
            go.name = name;
            go.SetActive(doActivate);
            reset();
        }

        public void reset()
        {
            TimeAlive = 0;
        }
    }

    public Color WaveColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    public bool Generate = false;
    public GameObject WavePrefab; // Sprite of each ring
    public Transform WaveGroup; // Ring container
    public int WaveCapacity;
    public float ScaleStart; // Scale for R = 0
    public float ScaleEnd; // Scale for R = 1
    public float Duration; // Total particle life time
    public AnimationCurve WaveLifetimeAlpha; //  Alpha: 1 -> 0

    private Wave[] Waves;
    private float Frequency;
    private float FrequencyTimeLeft;

    public override void construct()
    {
        // Spacing emissions by Duration / WaveCapacity lets the pool keep up a steady stream. With
        // Duration 2 and 4 waves, one starts every 0.5 s, and the oldest expires just as the next
        // is due.
        Frequency = Duration / WaveCapacity;
        FrequencyTimeLeft = 0;

        constructWaveSystem();
    }

    public override void process()
    {
        resetAbsoluteRotation();

        if (Generate)
        {
            // If no wave is free, the timer stays at or below zero, so emission is retried on the
            // next frame.
            if (FrequencyTimeLeft <= 0)
            {
                Wave wave = getFreeWave();
                if (wave != null)
                {
                    wave.go.SetActive(true);
                    FrequencyTimeLeft = Frequency;
                }
            }
            else
            {
                FrequencyTimeLeft -= Time.deltaTime;
            }
        }

        // Active waves keep animating even when Generate is off, so they always finish their life.
        moveActiveWaves();
    }

    private void constructWaveSystem()
    {
        Waves = new Wave[WaveCapacity];

        for (int i = 0; i < WaveCapacity; i++)
        {
            Waves[i] = new Wave("Wave" + i, WavePrefab);
            Waves[i].go.transform.parent = WaveGroup;
            Waves[i].go.transform.localPosition = Vector3.zero;
        }
    }

    private void moveActiveWaves()
    {
        foreach (Wave wave in Waves)
        {
            if (wave.go.activeSelf)
            {
                // r is taken before the age is advanced, so it runs from 0 up to just under 1. The
                // final frame still uses the previous age.
                float r = wave.TimeAlive / Duration;
                wave.TimeAlive += Time.deltaTime;
                
                if (wave.TimeAlive >= Duration)
                {
                    wave.TimeAlive = Duration;
                    wave.go.SetActive(false);
                    wave.reset();
                }

                float scale = ScaleStart + (ScaleEnd - ScaleStart) * r;
                wave.go.transform.localScale = new Vector3(scale, scale, 1);

                float alpha = WaveLifetimeAlpha.Evaluate(r);
                wave.go.renderer.material.color = new Color(WaveColor.r * alpha, WaveColor.g * alpha, WaveColor.b * alpha, 1);
            }
        }
    }

    private Wave getFreeWave()
    {
        foreach (Wave wave in Waves)
        {
            if (!wave.go.activeSelf)
                return wave;
        }

        return null;
    }

    public void resetAbsoluteRotation()
    {
        transform.rotation = Quaternion.identity;
    }

}
