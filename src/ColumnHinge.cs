/*
 * Swings a column's two halves back and forth between -Angle and +Angle, each sweep eased over
 * Duration seconds. The direction flips at the end of each sweep.
 */
using UnityEngine;

public class ColumnHinge: Column
{
	public float Duration = 1.0f;
	public float Angle;
	
	private float CurrentTime;
	private int Direction;
	private float Offset;
	
	public override void elementProcess()
	{
		base.elementProcess();
		// Offset runs from 0 to 2*Angle. Direction 1 therefore sweeps from -Angle to +Angle and
		// direction 2 sweeps back. Each sweep ends when CurrentTime reaches Duration, and on that
		// frame no rotation is written.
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
				// The extra 180 degrees flips the top half relative to the bottom half. For
				// example, with Angle 30 at the start of a sweep, Offset is 0, so the bottom half
				// sits at -30 and the top half at 150.
				Top.transform.rotation = Quaternion.Euler( new Vector3( 0, 0, -Angle + Offset + 180 ) );
				Bottom.transform.rotation = Quaternion.Euler( new Vector3( 0, 0, -Angle + Offset ) );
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
				Top.transform.rotation = Quaternion.Euler( new Vector3( 0, 0, Angle - Offset + 180 ) );
				Bottom.transform.rotation = Quaternion.Euler( new Vector3( 0, 0, Angle - Offset ) );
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
			// hinge rotates relative to the current rotation, while elementProcess later sets
			// absolute angles.
			hinge( Angle );
		}
		else
		if( Direction == 2 )
		{
			hinge( -Angle );
		}
	}

	public void hinge( float angle )
	{
		Top.transform.Rotate( 0, 0, angle );
		Bottom.transform.Rotate( 0, 0, angle );
	}
}
