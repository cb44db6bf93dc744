/*
 * Tracks whether the bird's body has hit this half of a column and drives the half's optional
 * signal light to match.
 */
using UnityEngine;

public class ColumnHalf: Proto
{
	public Signal Signal;
		
	/// <summary>
	/// Once set by a collision, this blocks pass from turning the signal green until reset clears
	/// it.
	/// </summary>
	private bool Failed;
	
	void OnCollisionEnter2D(Collision2D col)
	{
		if( col.collider.tag == "BirdBody" )
		{
			fail();
		}
	}
	
	public void pass()
	{
		if( Failed )
		{
			return;
		}
				
		if( Signal != null)
		{
			Signal.makeGreen();
		}
	}
	
	private void fail()
	{
		if( Failed )
		{
			return;
		}
		
		Failed = true;
		if( Signal != null)
		{
			Signal.makeRed();
		}
	}
	
	public void reset()
	{
		if( Signal != null)
		{
			Signal.reset();
		}
		Failed = false;
	}
}
