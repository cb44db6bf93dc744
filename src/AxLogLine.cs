/*
 * Wraps the TextMesh on the same object, found in Awake, so the setters only work after Awake.
 * getHeight reports the rendered world-space height that AxLog uses for stacking.
 */
using UnityEngine;

public class AxLogLine : MonoBehaviour
{
    private TextMesh Text;

	void Awake()
    {
        Text = GetComponent<TextMesh>();
	}
	
	void Start()
    {
	}
	
	void Update()
    {
	}

    public void setFontSize(float size)
    {
        Text.characterSize = size;
    }

    public void setText(string text)
    {
        Text.text = text;
    }

    public void setColor(Color32 color)
    {
        Text.color = color;
    }

    public float getHeight()
    {
        return renderer.bounds.size.y;
    }
}
