using UnityEngine;

/// <summary>
/// A collectible fly that starts its float animation at a random clip and timing, and adds one to
/// the fly count when consumed.
/// </summary>
public class LifeformFly: Lifeform
{
	public Animation FloatAnimation;
	
	public override void lifeformBegin ()
	{
		com.animation.randomizeTimes( FloatAnimation );
		com.animation.playRandom( FloatAnimation );
	}
	
	public override void lifeformProcess ()
	{
	}
	
	override protected void action ()
	{
		GSceneGame.addFlies( 1 );
	}
}
