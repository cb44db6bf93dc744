/*
 * Booster button bound to GSceneGame.boosters.speedUp for running and display.
 */
using UnityEngine;

public class ButtonBoosterLifeformSpeedBug : ButtonBooster {    
    public override Booster booster()
    {
        return GSceneGame.boosters.speedUp;
    }
}
