using UnityEngine;

/// <summary>
/// Grants one surprise booster when consumed.
/// </summary>
public class LifeformSurpriseBug: Lifeform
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
		GSceneGame.boosters.surprise.add(1);
	}
}
