/*
 * Each frame, and when enabled, sets the color of every TextMesh found under this object to
 * TextColor.
 */
using UnityEngine;

public class TextAnimationHelper : MonoBehaviour
{
    public bool AffectChildren;
    public Color TextColor = new Color(0, 0, 0);
    private TextMesh[] Texts;

    void Awake()
    {
        // The list is built once and includes inactive children. TextMeshes added later are never
        // colored.
        Texts = GetComponentsInChildren<TextMesh>(true);
    }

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
        foreach (TextMesh text in Texts)
        {
            applyColor(text, TextColor);
        }
    }

    private void applyColor(TextMesh mesh, Color color)
    {
        mesh.color = color;
    }
}
