/*
 * Timed booster that sets flappy's bonus attraction strength and radius and turns attraction on
 * for Duration seconds. It is incompatible with the repellent booster.
 */
using UnityEngine;


public class BoosterMagnet : Booster
{
    private float Strength = 8; // Magner strength
    private float Radius = 3; // Attraction field radius
    private float Duration = 10; // Number of seconds booster is active
    private float TimeLeft;

    public BoosterMagnet()
    {
    }

    public override string name() { return "Magnet"; }

    public override int price() { return 2; }

    public override Booster[] incompatible()
    {
        return new Booster[1] { GSceneGame.boosters.repellant }; // Incompatible booster
    }

    protected override bool activate()
    {
        TimeLeft = Duration;

        GSceneGame.obj.flappy.BonusAttractionStrength = Strength;
        GSceneGame.obj.flappy.BonusAttractionRadius = Radius;
        GSceneGame.obj.flappy.attractBonuses(true);

        return true;
    }

    protected override void deactivate()
    {
        TimeLeft = 0;
    }

    /// <summary>
    /// After stop zeroes TimeLeft, the next call goes negative and ends the booster. Attraction is
    /// switched off only if flappy still exists.
    /// </summary>
    protected override bool process()
    {
        TimeLeft -= Time.deltaTime;

        if (TimeLeft <= 0)
        {
            if (GSceneGame.obj.flappy != null)
                GSceneGame.obj.flappy.attractBonuses(false);

            return false;
        }
        else
        {
            return true;
        }
    }
}
