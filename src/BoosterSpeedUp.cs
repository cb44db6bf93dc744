/*
 * Timed speed boost run as a three-state machine in process. State 1 eases the world flight speed
 * multiplier up from its value at activation to that value times FlightSpeedMulRequested over
 * AccelDuration. State 2 holds it for Duration seconds, and state 3 eases it back down. Obstacle
 * split settings are saved and scaled for the faster speed on activation, then restored when
 * deceleration ends.
 */
using UnityEngine;

public class BoosterSpeedUp : Booster
{
	float FlightSpeedMulInitial = 0;
	int State = 0;
	float TimeLeftAccel = 0;
	float TimeLeft = 0;
	float Duration = 6;
	float AccelDuration = 1;
	float FlightSpeedMulRequested = 3;
	/// <summary>
	/// ColumnSplitDuration, ColumnSplitDelay, SplitMin and SplitMax hold the obstacle values saved
	/// at activation so they can be restored later.
	/// </summary>
	public float ColumnSplitDuration,ColumnSplitDelay,ChunkInterval,Interval,SplitMin,SplitMax;
	
	public BoosterSpeedUp() 
	{
	}

	public override string name() { return "SpeedUp"; }

	public override int price() { return 7; }

	protected override bool activate()
	{
        FlightSpeedMulInitial = GSceneGame.world.FlightSpeedMul;
        TimeLeftAccel = AccelDuration;
        TimeLeft = Duration;
        State = 1;

        saveObstacleSettings();
        applyObstacleSettings(FlightSpeedMulRequested);

        GSceneGame.world.obstacles.splitAndHide(10.0f, 1.0f);
        return true;
	}
	
	protected override void deactivate() 
	{
        // Zeroing TimeLeft skips whatever remains of the hold phase, but the booster still
        // decelerates before it ends.
        TimeLeft = 0;
	}

	protected override bool process()
	{
        switch (State)
        {
            case 1:
                // The added amount goes from 0 to initial·(requested−1). With an initial
                // multiplier of 1 and 3 requested, the speed rises from 1 to about 3.
                GSceneGame.world.FlightSpeedMul = FlightSpeedMulInitial + com.interpolation.cubicIO((AccelDuration - TimeLeftAccel), 0, FlightSpeedMulInitial * FlightSpeedMulRequested - FlightSpeedMulInitial, AccelDuration);
                TimeLeftAccel -= Time.deltaTime;

                if (TimeLeftAccel < 0)
                    State = 2;

                break;

            case 2:
                if (TimeLeft > 0)
                {
                    TimeLeft -= Time.deltaTime;
                }
                else
                {
                    TimeLeftAccel = AccelDuration;
                    State = 3;
                }

                break;

            case 3:
                GSceneGame.world.FlightSpeedMul = FlightSpeedMulInitial * FlightSpeedMulRequested - com.interpolation.cubicIO((AccelDuration - TimeLeftAccel), 0, FlightSpeedMulInitial * FlightSpeedMulRequested - FlightSpeedMulInitial, AccelDuration);
                TimeLeftAccel -= Time.deltaTime;

                if (TimeLeftAccel < 0)
                {
                    restoreObstacleSettings();
                    return false;
                }

                break;
        }

        return true;
	}

    private void saveObstacleSettings()
    {
        ColumnSplitDuration = GSceneGame.world.obstacles.ColumnSplitDuration;
        ColumnSplitDelay = GSceneGame.world.obstacles.ColumnSplitDelay;
        SplitMin = GSceneGame.world.obstacles.SplitMin;
        SplitMax = GSceneGame.world.obstacles.SplitMax;
    }

    private void restoreObstacleSettings()
    {
        GSceneGame.world.obstacles.ColumnSplitDuration = ColumnSplitDuration;
        GSceneGame.world.obstacles.ColumnSplitDelay = ColumnSplitDelay;
        GSceneGame.world.obstacles.SplitMin = SplitMin;
        GSceneGame.world.obstacles.SplitMax = SplitMax;
    }

    private void applyObstacleSettings(float mul)
    {
        // With mul 3, split duration is divided by 1.5, split delay is divided by 2.55, and both
        // split bounds are tripled.
        GSceneGame.world.obstacles.ColumnSplitDuration = ColumnSplitDuration / (mul * 0.5f);
        GSceneGame.world.obstacles.ColumnSplitDelay = ColumnSplitDelay / (mul * 0.85f);
        GSceneGame.world.obstacles.SplitMin = SplitMin * mul;
        GSceneGame.world.obstacles.SplitMax = SplitMax * mul;
    }
}
