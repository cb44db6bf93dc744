/*
 * Plays a one-shot animation when it starts and removes itself once that animation stops playing.
 */
using UnityEngine;

public class FlyFx : WorldElement {

	public Animation MainAnim;
	public GameObject Glow;
	
	public override void elementBegin ()
	{
		MainAnim.Play();
	}
	
	public override void elementProcess ()
	{
		if( !MainAnim.isPlaying )
		{
			remove();
		}
	}
}
