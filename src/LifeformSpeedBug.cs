using UnityEngine;

/// <summary>
/// A collectible bug that floats with a randomised animation, leaves a trail of exhaust elements
/// behind it at a fixed interval, and adds one speed-up booster when consumed.
/// </summary>
public class LifeformSpeedBug: Lifeform
{
	public Animation FloatAnimation;
	public Transform ExhaustTransform;
	public GameObject ExhaustElementPrefab;
	public float ExhaustGenerationInterval;
	
	/// <summary>
	/// This starts at zero, so the first processed frame spawns an exhaust element immediately.
	/// </summary>
	private float GenerationTimeLeft;
	
	public override void lifeformBegin ()
	{
		com.animation.randomizeTimes( FloatAnimation );
		com.animation.playRandom( FloatAnimation );
	}
	
	public override void lifeformProcess ()
	{
		// A spawn happens on the frame after the countdown reaches zero or below. Each gap is
		// therefore the interval plus up to one frame. For example, an interval of 0.2 gives a
		// spawn about every 0.2 seconds plus one frame.
		if( GenerationTimeLeft <= 0 )
		{
			generateExhauseElement();
			GenerationTimeLeft = ExhaustGenerationInterval;
		}
		else
		{
			GenerationTimeLeft -= Time.deltaTime;
		}
	}
	
	override protected void action ()
	{
		GSceneGame.boosters.speedUp.add(1);
	}
	
	private void generateExhauseElement()
	{
		// The prefab must carry a SpeedBugExhaustElement component. It is placed at the exhaust
		// point and handed to the world, which manages its lifetime.
		SpeedBugExhaustElement element = ((GameObject)GameObject.Instantiate( ExhaustElementPrefab )).GetComponent<SpeedBugExhaustElement>();
		element.transform.position = ExhaustTransform.position;
		GSceneGame.world.addElement( element );
	}
}
