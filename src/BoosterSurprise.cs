/*
 * When run, this booster gives one unit of a random booster and runs it at once. The choice is
 * among speed-up, magnet, shield and repellent, limited to those whose incompatible boosters are
 * not running. initialize fills the mix from the shared registry, so those four must already
 * exist.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoosterSurprise : Booster
{
    private Booster[] BoosterMix = new Booster[4];

    public BoosterSurprise()
    {

    }

    public override string name()
    {
        return "Surprise";
    }

    public override void initialize()
    {
        BoosterMix[0] = GSceneGame.boosters.speedUp;
        BoosterMix[1] = GSceneGame.boosters.magnet;
        BoosterMix[2] = GSceneGame.boosters.shield;
        BoosterMix[3] = GSceneGame.boosters.repellant;
    }

    protected override bool activate()
    {
        List<int> availableBoosters = getOnlyCompatibleBoosters();

        if (availableBoosters.Count > 0)
        {
            int inx = availableBoosters[UnityEngine.Random.Range(0, availableBoosters.Count)];

            Booster BoosterRandom = BoosterMix[inx];
            BoosterRandom.add(1);
            BoosterRandom.run();
        }
        else
        {
            Debug.LogWarning("No compatible boosters was found. Surprise booster wasn't activated.");
        }

		// Returning false means Surprise itself never becomes active. Its spent unit stays spent,
		// and the chosen booster carries on alone.
		return false;
    }

    protected override void deactivate()
    {

    }

    protected override bool process()
    {
        return false;
    }

    private List<int> getOnlyCompatibleBoosters()
    {
        List<int> availableBoosters = new List<int>();

        for (int i = 0; i < BoosterMix.Length; i++)
        {
            // Only incompatibility is checked. If the chosen booster is already active, its run
            // just logs and the added unit stays in its stock.
            if (!GSceneGame.boosters.running(BoosterMix[i].incompatible()))
            {
                availableBoosters.Add(i);
            }
        }

        return availableBoosters;
    }
}
