/*
 * Plays the bird's disappear animation at the bird's last position and rotation, then destroys
 * itself once the animation has finished.
 */
using UnityEngine;

public class FlappyDisappear : Proto
{
    public Transform Body;
    public Animation DisappearAnimation;
    private bool AnimStarted;

	public override void process()
    {
        // AnimStarted stops this object from being destroyed before matchAndPlay has started the
        // animation, since isPlaying is false until then.
        if (AnimStarted && !DisappearAnimation.isPlaying)
        {
            Destroy(gameObject);
        }
	}

    public void matchAndPlay(Flappy flappy)
    {
        transform.position = flappy.Body.transform.position;
        Body.rotation = flappy.Body.transform.rotation;
        DisappearAnimation.Play();
        AnimStarted = true;
    }
}
