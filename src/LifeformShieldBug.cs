using UnityEngine;

/// <summary>
/// A collectible bug that floats with a randomised animation and adds one shield booster when
/// consumed.
/// </summary>
public class LifeformShieldBug: Lifeform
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
		GSceneGame.boosters.shield.add(1);
	}
}
