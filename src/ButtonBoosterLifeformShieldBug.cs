/*
 * Booster button bound to GSceneGame.boosters.shield for running and display.
 */
using UnityEngine;

public class ButtonBoosterLifeformShieldBug : ButtonBooster {    
    public override Booster booster()
    {
        return GSceneGame.boosters.shield;
    }
}
