/*
 * Booster button bound to GSceneGame.boosters.magnet for running and display.
 */
using UnityEngine;

public class ButtonBoosterLifeformMagnetBug : ButtonBooster {
    public override Booster booster() {
        return GSceneGame.boosters.magnet;
    }
}
