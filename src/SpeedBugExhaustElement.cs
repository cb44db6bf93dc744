using UnityEngine;

/// <summary>
/// A short-lived puff that, over LifetimeDuration seconds, darkens its body colour and rescales
/// itself along two animation curves, then removes itself. elementBegin captures the starting
/// colour and scale, and the curves are applied on top of those values each frame.
/// </summary>
public class SpeedBugExhaustElement: WorldElement
{
	public GameObject Body;
	public AnimationCurve AlphaCurve;
	public AnimationCurve ScaleCurve;
	public float LifetimeDuration = 1.0f;
	
	private Color InitialColor;
	private Vector3 InitialScale;
	private float Lifetime;
	
	public override void elementBegin ()
	{
		Lifetime = LifetimeDuration;
		InitialColor = Body.renderer.material.color;
		InitialScale = transform.localScale;
		
		applyParameters();
	}
	
	public override void elementProcess ()
	{
		Lifetime -= Time.deltaTime;
		if( Lifetime <= 0 )
		{
			Lifetime = 0;
			// Lifetime is clamped to zero, so the applyParameters call below evaluates both curves
			// at exactly 1 before removal takes effect.
			remove();
		}
		
		applyParameters();
	}
	
	private void applyParameters()
	{
		// Lifetime counts down, so this value goes from 0 at spawn to 1 at the end. For example,
		// with a duration of 1 and 0.25 seconds left, it is 0.75.
		float relativeLifetime = 1.0f - Lifetime / LifetimeDuration;
		
		float alpha = AlphaCurve.Evaluate( relativeLifetime );
		// The alpha curve scales only the red, green and blue values, and the alpha channel stays
		// at 1, so the fade-out darkens the colour instead of making it transparent.
		Body.renderer.material.color = new Color( InitialColor.r * alpha, InitialColor.g * alpha, InitialColor.b * alpha, 1.0f );
		
		float scale = ScaleCurve.Evaluate( relativeLifetime );
		// Only x and y follow the scale curve; z keeps its starting value.
		transform.localScale = new Vector3( InitialScale.x * scale, InitialScale.y * scale, InitialScale.z );
	}
}
