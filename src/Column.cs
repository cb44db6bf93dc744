/*
 * Splits a column into two halves that slide vertically apart over time, scores when the player
 * passes through its trigger, and plays extra effects on every tenth and fiftieth column.
 * elementConstruct records each half's starting height, and elementBegin restores them. split
 * stores the target gap. elementProcess waits out the delay, eases the gap towards that target and
 * repositions the halves through updateSplit. splitAndHide does the same but removes the column
 * once the split finishes.
 */
using UnityEngine;
using System.Collections;

public class Column: WorldElement {

	public ColumnHalf Top;
	public ColumnHalf Bottom;
	
	public Transform BonusPosition;

	private int ColumnID;
	private float PosYInitialTop;
	private float PosYInitialBottom;
	private float SplitDelay;
	private float SplitDuration;
	private float SplitDistance;
	private float SplitTime;
	private float CurrentDistance;
	private float SplitStart;
	private com.interpolation.type SplitInterpolation = com.interpolation.quarticO;
	/// <summary>
	/// When true, the column removes itself on the frame the split reaches its full duration.
	/// </summary>
	private bool DestroyAfterSplit = false;
	
	void OnTriggerEnter2D( Collider2D collider )
	{
		if( collider.tag == "ObstaclePassContact" )
		{
			pass();
		}
	}

	public override void elementConstruct ()
	{
		// These base heights must be recorded before elementBegin runs, because updateSplit
		// offsets both halves from them.
		PosYInitialTop = Top.transform.localPosition.y;
		PosYInitialBottom = Bottom.transform.localPosition.y;
	}
	
	public override void elementBegin ()
	{
		Top.reset();
		Bottom.reset();
		transform.rotation = Quaternion.identity;
		GetComponent<BoxCollider2D>().enabled = true;
		SplitTime = 0;
		CurrentDistance = 0;
		DestroyAfterSplit = false;
		// CurrentDistance is zero here, so this puts both halves back at their construct-time
		// heights.
		updateSplit();
	}
	
	public override void elementProcess ()
	{
		// On the frame the delay drops to zero or below, the split does not advance yet; it starts
		// on the next frame. A SplitDuration of zero never enters the second branch, so the gap
		// stays where it is.
		if( SplitDelay > 0 )
		{
			SplitDelay -= Time.deltaTime;
		}
		else
		if( SplitTime < SplitDuration )
		{
			SplitTime += Time.deltaTime;
			if( SplitTime > SplitDuration )
			{
				SplitTime = SplitDuration;
				if( DestroyAfterSplit )
				{
					onHideOver();
					remove ();
				}
			}
			// The easing function gets the elapsed time, the starting gap, the change in gap and
			// the duration; SplitTime is clamped above so the final call uses exactly
			// SplitDuration.
			CurrentDistance = SplitInterpolation( SplitTime, SplitStart, SplitDistance, SplitDuration );
			updateSplit();
		}
	}

	public void setID( int id )
	{
		ColumnID = id;
	}
	
	public int id()
	{
		return ColumnID;
	}
	
	public float getSplitRequested()
	{
		return SplitDistance;
	}
	
	public void split( float delay, float distance, float duration )
	{
		split( delay, distance, duration, com.interpolation.quarticO );
	}
	
	public void split( float delay, float distance, float duration, com.interpolation.type interpolation )
	{
		SplitTime = 0;
		SplitDelay = delay;
		// A new split continues from the current gap. For example, with a gap of 2 and split(0, 5,
		// 1), SplitStart is 2 and SplitDistance is 3, so getSplitRequested then returns the change
		// of 3 rather than the target of 5.
		SplitStart = CurrentDistance;
		SplitDistance = distance - SplitStart;
		SplitDuration = duration;
		SplitInterpolation = interpolation;
	}
	
	public void splitAndHide( float distance, float duration )
	{
		split (0, distance, duration, com.interpolation.cubicI);
		// This is set after split, so an earlier call to split never clears it; only elementBegin
		// does.
		DestroyAfterSplit = true;
	}
	
	private void onHideOver()
	{
	}
	
	public void tilt( float angle )
	{
		transform.Rotate( 0, 0, angle );
	}
	
	public float getTilt()
	{
		return transform.rotation.eulerAngles.z;
	}
	
	private void pass()
	{
		if( !GSceneGame.obj.flappy.alive() )
		{
			return;
		}
		
		Top.pass();
		Bottom.pass();
		GSceneGame.addScore( 1 );
		
		// The check for 50 must come first, because every multiple of 50 is also a multiple of 10.
		// For example, ID 50 or 0 takes the 50 branch, ID 30 takes the 10 branch, and ID 7 takes
		// neither.
		if( ColumnID % 50 == 0 )
		{
			activate50Fx();
		}
		else
		if( ColumnID % 10 == 0 )
		{
			activate10Fx();
		}

		GSceneGame.sound.playRandom( GSceneGame.sound.ColumnsPass );
		// Turning the trigger off stops the column from scoring twice; elementBegin turns it back
		// on.
		GetComponent<BoxCollider2D>().enabled = false;
	}
	
	virtual protected void updateSplit()
	{
		// Each half moves by half the gap in opposite directions. A CurrentDistance of 2 raises
		// the top half by 1 and lowers the bottom half by 1.
		Top.transform.localPosition = new Vector3( Top.transform.localPosition.x, PosYInitialTop + CurrentDistance/2, Top.transform.localPosition.z );
		Bottom.transform.localPosition = new Vector3( Bottom.transform.localPosition.x, PosYInitialBottom - CurrentDistance/2, Bottom.transform.localPosition.z );
	}
	
	private void activate10Fx()
	{
		addFxRing( true );
		GSceneGame.sound.play( GSceneGame.sound.ColumnsPass10th );
	}
	
	private void activate50Fx()
	{
		StartCoroutine( "activate50FxCoroutine" );
		GSceneGame.sound.play( GSceneGame.sound.ColumnsPass10th );
	}
	
	private IEnumerator activate50FxCoroutine()
	{
		// This spawns three rings 0.1 seconds apart, and only the first one keeps its digits.
		for( int t = 0; t < 3; t ++ )
		{
			addFxRing( t == 0 );
		
			yield return new WaitForSeconds( 0.1f );
		}
	}
	
	private void addFxRing( bool addDigits )
	{
		Column10Fx fxRing = ((GameObject)Instantiate( GSceneGame.obj.column10Fx.gameObject, new Vector3( transform.position.x, transform.position.y, GSceneGame.ZOrderFX ), Quaternion.identity )).GetComponent<Column10Fx>();
		fxRing.setNumber( ColumnID );
		GSceneGame.world.addElement( fxRing );
		
		// Rings created without digits are passed to markAsDropped.
		if( !addDigits )
		{
			fxRing.markAsDropped();
		}
	}
}
