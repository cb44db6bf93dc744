/*
 * Fades this object's material alpha over a given duration with sine easing, then runs an optional
 * callback. fadeIn and fadeOut set the direction and timing and reactivate the object. Update
 * counts down and applies the alpha, and it deactivates the object when alpha reaches zero.
 */
using UnityEngine;

public class FaderSolid : MonoBehaviour 
{
	public delegate void FaderAction();
	
	
	private bool DoFadeIn;
	private float Duration;
	private float TimeLeft;

	private FaderAction PostFadeAction;
	
	void Update () 
	{
		// A TimeLeft of zero means idle, so a finished or unstarted fader leaves the material
		// alone.
		if(TimeLeft <= 0) return;
		
		TimeLeft -= Time.deltaTime;
		// Clamping lets the last frame compute the exact end alpha; the callback runs before that
		// alpha is applied.
		if(TimeLeft <= 0) 
		{
			TimeLeft = 0;
			fadeComplete();
		}
		
		float alpha	= 0;
		
		if(DoFadeIn)
		{
			// Fade in moves alpha from 1 toward 0, clearing the cover, and fade out moves it from
			// 0 toward 1.
			alpha = 1 - com.interpolation.sinO(Duration - TimeLeft, 0, 1, Duration);
		}
		else
		{
			alpha = com.interpolation.sinI(Duration - TimeLeft, 0, 1, Duration);
		}

		
		renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, alpha);
		
		// hide when alpha == 0
		if(alpha <= 0) gameObject.SetActive(false);
	}

	
	public void fadeIn(float duration, FaderAction action = null)
	{
		fade(true, duration, action);
	}
	
	public void fadeOut(float duration, FaderAction action = null)
	{
		fade(false, duration, action);
	}
	
	private void fade(bool doFadeIn, float duration, FaderAction action)
	{
		DoFadeIn = doFadeIn;
		// The object is activated first because Update runs only on active objects, and a fade out
		// may start from a hidden fader.
		gameObject.SetActive(true);
		
		Duration = duration;
		TimeLeft = duration;
		
		PostFadeAction = action;
	}

	private void fadeComplete()
	{
		if(PostFadeAction != null) 
		{
			PostFadeAction();
		}
	}
}
