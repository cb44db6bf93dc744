/*
 * Animates one digit from the glyph on Plane0 to a new glyph on Plane1. It does this by rotating
 * DigitsGroup and cross-fading the two materials over RollTime seconds. rollTo starts a roll and
 * process advances it each frame. rollOver then commits the glyph to Plane0 and tells
 * ParentCounter to recentre. setDigit skips the animation. font.Digits needs textures at indices
 * 0–9 and at EmptyValue.
 */
using UnityEngine;

public class CounterDigit : Proto
{
    public CounterFont font;
    public Transform DigitsGroup;
    public Renderer Plane0;
    public Renderer Plane1;
    public Counter ParentCounter;

    public int EmptyValue = 10;
    public float RollTime = 1f;

    float TimeLeft;
    /// <summary>
    /// Reflects the target glyph as soon as a roll starts, not the glyph that is visible.
    /// </summary>
    bool Empty = true;

    public override void begin()
    {
        // A roll started before the first frame (a dialog shown and rolled at once) runs on.
        if (TimeLeft <= 0.0f) reset();
    }

    public override void process()
    {
        if (TimeLeft > 0.0f) {
            // The angle uses the elapsed time before TimeLeft drops for this frame.
            float angle = com.interpolation.cubicIO(RollTime - TimeLeft, 0, -90f, RollTime);
            DigitsGroup.rotation = Quaternion.Euler(angle, 0, 0);

            TimeLeft -= Time.deltaTime;
            
            if (TimeLeft < 0.0f) {
                TimeLeft = 0.0f;
                rollOver();
            } else {
                applyAlpha();
            }
        }
    }

    public void reset()
    {
        setDigit(EmptyValue);
    }

    public void setDigit(int d)
    {
        Plane0.material.mainTexture = font.Digits[d];
        // A roll still running stops here, so its rollOver cannot bring its glyph back.
        TimeLeft = 0.0f;
        DigitsGroup.rotation = Quaternion.Euler(0, 0, 0);

        com.surf.setAlpha(Plane0.renderer.material, 1.0f);
        com.surf.setAlpha(Plane1.renderer.material, 0.0f);

        Empty = (d == EmptyValue);
    }

    public void rollTo(int d)
    {
        Plane1.material.mainTexture = font.Digits[d];

        TimeLeft = RollTime;
        Empty = (d == EmptyValue);
    }

    public void rollOut()
    {
        rollTo(EmptyValue);
    }

    /// <summary>
    /// World-space x edges of the shown glyph, which Counter.digitsChanged uses for centring.
    /// </summary>
    public float min() {
        return Plane0.renderer.bounds.min.x;
    }

    public float max() {
        return Plane0.renderer.bounds.max.x;
    }

    public bool empty()
    {
        return Empty;
    }

    void rollOver()
    {
        DigitsGroup.rotation = Quaternion.Euler(0, 0, 0);

        Plane0.renderer.material.color = new Color(Plane0.renderer.material.color.r,
                                                               Plane0.renderer.material.color.g,
                                                               Plane0.renderer.material.color.b, 1.0f);

        // Plane0 takes over the incoming glyph, so the next roll starts from it.
        Plane0.material.mainTexture = Plane1.material.mainTexture;

        if (ParentCounter) {
            ParentCounter.digitsChanged();
        }
    }

    void applyAlpha()
    {
        // k is the elapsed fraction: RollTime 1 with TimeLeft 0.25 gives k 0.75, so Plane0's alpha
        // is 0.25 and Plane1's is 0.75.
        float k = 1.0f - TimeLeft / RollTime;
        Plane0.material.color = new Color(Plane0.material.color.r, Plane0.material.color.g, Plane0.material.color.b, 1.0f - k);
        Plane1.material.color = new Color(Plane1.material.color.r, Plane1.material.color.g, Plane1.material.color.b, k);
    }
}
