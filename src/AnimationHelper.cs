/*
 * Each frame, and when enabled, writes Alpha into the material color of this object, or of every
 * object in its subtree when AffectChildren is set. Red, green and blue are kept and only alpha
 * changes, so an animation can fade the object by keying Alpha.
 */
using UnityEngine;

public class AnimationHelper : MonoBehaviour
{
    public bool AffectChildren;
    public float Alpha;

	void Update()
    {
        applyAllParameters();
	}

    void OnEnable()
    {
        applyAllParameters();
    }

    private void applyAllParameters()
    {
        if (AffectChildren)
            applyAlphaRecursive(transform, Alpha);
        else
            applyAlpha(transform, Alpha);
    }

    private void applyAlpha(Transform t, float alpha)
    {
        if (t.renderer != null)
        {
            // Reading renderer.material gives this renderer its own material instance, so other
            // objects that share the material keep their alpha.
            Material m = t.renderer.material;
            if (m != null)
                m.color = new Color(m.color.r, m.color.g, m.color.b, alpha);
        }
    }

    private void applyAlphaRecursive(Transform t, float alpha)
    {
        // Color children.
        for (int c = 0; c < t.childCount; ++c)
        {
            Transform child = t.GetChild(c);
            applyAlphaRecursive(child, alpha);
        }

        // Color self.
        applyAlpha(t, alpha);
    }
}
