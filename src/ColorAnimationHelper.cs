/*
 * Each frame, and when enabled, sets the whole material color of this object, or of its subtree,
 * to ParamColor scaled by the Alpha of the linked AnimationHelper, or by 1 when none is linked.
 */
using UnityEngine;

public class ColorAnimationHelper : MonoBehaviour
{
    public bool AffectChildren;
    public Color ParamColor = new Color(1, 1, 1, 1);
    public AnimationHelper AlphaMul;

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
        // Multiplying a Color by a float scales all four channels, so white at alphaMul 0.5
        // becomes (0.5, 0.5, 0.5, 0.5). It fades toward black as well as toward transparent.
        float alphaMul = AlphaMul != null ? AlphaMul.Alpha : 1;

        if (AffectChildren)
            applyColorRecursive(transform, ParamColor * alphaMul);
        else
            applyColor(transform, ParamColor * alphaMul);
    }

    private void applyColor(Transform t, Color color)
    {
        if (t.renderer != null)
        {
            Material m = t.renderer.material;
            if (m != null)
                m.color = color;
        }
    }

    private void applyColorRecursive(Transform t, Color color)
    {
        // Color children.
        for (int c = 0; c < t.childCount; ++c)
        {
            Transform child = t.GetChild(c);
            applyColorRecursive(child, color);
        }

        // Color self.
        applyColor(t, color);
    }
}
