/*
 * Plays the object's animation when it begins and destroys the object once that animation stops.
 * setText sets its label.
 */
using UnityEngine;

public class BoosterFx : Proto 
{
    public TextMesh Text;

    public override void begin()
    {
        gameObject.animation.Play();
    }

	public override void process()
	{
        if (!gameObject.animation.isPlaying)
            Destroy(gameObject);
	}

    public void setText(string text)
    {
        Text.text = text;
    }
}
