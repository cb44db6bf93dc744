/*
 * Booster button bound to GSceneGame.boosters.surprise for running and display.
 */
using UnityEngine;

public class ButtonBoosterLifeformSurpriseBug : ButtonBooster {    
    public override Booster booster()
    {
        return GSceneGame.boosters.surprise;
    }
}
