/*
 * Shows one of three light groups (off, green or red). Going green cross-fades over SwitchTime
 * seconds; going red and resetting to off switch at once. process advances a running fade and
 * finishes it by deactivating the old group.
 */
using UnityEngine;

public class Signal : Proto {
	
	public Transform Off;
	public Transform Green;
	public Transform Red;
	public float SwitchTime = 1.0f;

	/// <summary>
	/// NextGroup is non-null only while a fade is running. CurrentGroup must have been set first,
	/// for example by reset, because finishing a fade deactivates it.
	/// </summary>
	private Transform CurrentGroup;
	private Transform NextGroup;
	private Renderer[] CurrentRenderers;
	private Renderer[] NextRenderers;
	private float TimeLeft;
	
	override public void process ()
	{
		if( NextGroup != null )
		{
			TimeLeft -= Time.deltaTime;
			// On the final frame the renderer arrays still refer to the old and new groups. With
			// TimeLeft at zero, the alpha calls below set the old group to 0 and the new group to
			// 1.
			if( TimeLeft < 0 )
			{
				TimeLeft = 0;
				CurrentGroup.gameObject.SetActive( false );
				CurrentGroup = NextGroup;
				NextGroup = null;
			}
			
			// The two groups' alphas always add up to 1. For example, with SwitchTime 1 and
			// TimeLeft 0.25, the old group gets 0.25 and the new group gets 0.75.
			setAlpha( CurrentRenderers, TimeLeft/SwitchTime );
			setAlpha( NextRenderers, 1-TimeLeft/SwitchTime );
		}
	}
	
	public void reset()
	{
		switchImmediateTo(Off);
	}
	
	public void makeGreen()
	{
		switchTo(Green);
	}
	
	public void makeRed()
	{
		switchImmediateTo(Red);
	}
	
	public void off()
	{
		switchTo(Off);
	}
	
	private void switchTo( Transform group )
	{
		// Already there or on the way: nothing to switch. A fade still running ends at once first.
		if( group == ( NextGroup != null ? NextGroup : CurrentGroup ) ) return;
		if( NextGroup != null ) switchImmediateTo( NextGroup );
		NextGroup = group;
		updateRenderers();
		// The new group starts fully transparent before it is activated, so it fades in from
		// nothing.
		setAlpha( NextRenderers, 0.0f );
		NextGroup.gameObject.SetActive( true );

		TimeLeft = SwitchTime;
	}
	
	private void switchImmediateTo( Transform group )
	{
		TimeLeft = 0;
		CurrentGroup = group;
		NextGroup = null;
		
		updateRenderers();
		setAlpha( CurrentRenderers, 1.0f );
		
		// All three groups are deactivated before the target is activated, so only one group is
		// ever left visible.
		Green.gameObject.SetActive( false );
		Red.gameObject.SetActive( false );
		Off.gameObject.SetActive( false );
		group.gameObject.SetActive( true );
	}
	
	private void updateRenderers()
	{
		if( CurrentGroup != null )
		{
			// The true argument also collects renderers on inactive children, which is needed
			// because groups are deactivated when they are not shown.
			CurrentRenderers = CurrentGroup.gameObject.GetComponentsInChildren<Renderer>(true);
		}
		
		if( NextGroup != null )
		{
			NextRenderers = NextGroup.gameObject.GetComponentsInChildren<Renderer>(true);
		}
	}
	
	private void setAlpha( Renderer[] renderers, float alpha )
	{
		foreach( Renderer renderer in renderers )
		{
			// Renderers using this shader get the alpha in every channel, so their colour scales
			// down as they fade; every other renderer keeps its red, green and blue values and
			// changes only alpha.
			if( renderer.material.shader.name == "Unlit/UnlitAlphaWithFadeAdditive" )
			{
				renderer.material.color = new Color( alpha, alpha, alpha, alpha  );
			}
			else
			{
				renderer.material.color = new Color( renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, alpha  );
			}
		}
	}
}
