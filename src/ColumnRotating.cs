/*
 * Rocks the whole column back and forth between -Angle and +Angle, each sweep eased over Duration
 * seconds, and reverses direction at the end of each sweep.
 */
using UnityEngine;

public class ColumnRotating: Column
{
	public float Duration = 1.0f;
	public float Angle;
	
	private float CurrentTime;
	private int Direction;
	private float Offset;
	
	public override void elementProcess()
	{
		base.elementProcess();
		// Offset goes from 0 to 2*Angle. Direction 1 rotates from -Angle towards +Angle and
		// direction 2 rotates back. The sweep that reaches Duration resets the timer without
		// writing a rotation.
		switch( Direction )
		{
		case 1:
			CurrentTime += Time.deltaTime;
			Offset = com.interpolation.cubicIO( CurrentTime, 0, Angle * 2, Duration );
			if( CurrentTime >= Duration )
			{
				CurrentTime = 0;
				Direction = 2;
			}
			else
			{
				transform.rotation = Quaternion.Euler( new Vector3( 0, 0, -Angle + Offset ) );
			}
			break;		
		case 2:
			CurrentTime += Time.deltaTime;
			Offset = com.interpolation.cubicIO( CurrentTime, 0, Angle * 2, Duration );
			if( CurrentTime >= Duration )
			{
				CurrentTime = 0;
				Direction = 1;
			}
			else
			{
				transform.rotation = Quaternion.Euler( new Vector3( 0, 0, Angle - Offset ) );
			}
			break;
		}
	}
	
	public void startRotating( float angleAbs, float duration, int direction = 1 )
	{
		Angle = angleAbs;
		Duration = duration;
		Direction = direction;
		if( Direction == 1 )
		{
			// tilt rotates relative to the current rotation, while the per-frame code writes
			// absolute angles.
			tilt( Angle );
		}
		else
		if( Direction == 2 )
		{
			tilt( -Angle );
		}
	}
}
