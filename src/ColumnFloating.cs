/*
 * Moves a column up and down along an eased path after startFloating sets the amplitude, speed and
 * starting direction.
 */
using UnityEngine;

public class ColumnFloating: Column
{
	public float Speed = 1.0f;
	public float Amplitude;
	
	private float InitialPosY;
	private int Direction;
	private float Offset;
	private float MoveTime;
	
	public override void elementProcess()
	{
		base.elementProcess();
		// Direction 1 moves up and direction 2 moves down; any other value leaves the column
		// still. MoveTime advances at Speed times real time, and Amplitude is passed as the easing
		// duration.
		switch( Direction )
		{
		case 1:
			MoveTime += Time.deltaTime * Speed;
			Offset = com.interpolation.cubicIO( MoveTime, 0, Amplitude, Amplitude );
			if( Offset >= Amplitude )
			{
				MoveTime = 0;
				Offset = Amplitude;
				Direction = 2;
				// At the end of each leg the baseline moves by the amplitude, so the next leg
				// starts where this one ended. For example, starting at y 0 with amplitude 2, the
				// column goes up to 2, the baseline becomes 2, and it then comes back down to 0.
				// On that final frame the position is not written.
				InitialPosY += Amplitude;
			}
			else
			{
				transform.position = new Vector3( transform.position.x, InitialPosY + Offset, transform.position.z );
			}
			break;		
		case 2:
			MoveTime += Time.deltaTime * Speed;
			Offset = com.interpolation.cubicIO( MoveTime, 0, Amplitude, Amplitude );
			if( Offset >= Amplitude )
			{
				MoveTime = 0;
				Offset = Amplitude;
				Direction = 1;
				InitialPosY -= Amplitude;
			}
			else
			{
				transform.position = new Vector3( transform.position.x, InitialPosY - Offset, transform.position.z );
			}
			break;
		}
	}
	
	public void startFloating( float amplitude, float speed, int direction = 1 )
	{
		InitialPosY = transform.position.y;
		Amplitude = amplitude;
		Speed = speed;
		Direction = direction;
	}
}
