/*
 * Counterpart of the magnet booster: it gives flappy's bonus attraction a strength of -6 and a
 * radius of 2 for Duration seconds. It cannot run while the magnet is active.
 */
using UnityEngine;


public class BoosterRepellant : Booster
{
    private float Strength = -6; // Magner strength
    private float Radius = 2; // Attraction field radius
    private float Duration = 10; // Number of seconds booster is active
    private float TimeLeft;

    public BoosterRepellant()
    {

    }

    /// <summary>
    /// price is not overridden, so this booster costs the base price of 1.
    /// </summary>
    public override string name() { return "Repellent"; }
	
	public override Booster[] incompatible()
	{
		return new Booster[1] { GSceneGame.boosters.magnet }; // Incompatible booster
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
