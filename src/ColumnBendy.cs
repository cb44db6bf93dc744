/*
 * Adds two Animation components to a column and plays the same clip index on both, so the halves
 * animate together.
 */
using UnityEngine;

public class ColumnBendy : Column
{	
	public Animation AnimationsTop;
	public Animation AnimationsBot;
	
	public override void process ()
	{
		base.process ();
	}
	
	public void play( int animIndex = -1 )
	{
		if( animIndex == -1 )
		{
			// The integer form of Random.Range excludes its upper bound, so the chosen index lies
			// in 0 to count-1.
			animIndex = Random.Range ( 0, com.animation.count( AnimationsTop ) );
		}
		com.animation.play( AnimationsTop, animIndex );
		com.animation.play( AnimationsBot, animIndex );
	}
}
