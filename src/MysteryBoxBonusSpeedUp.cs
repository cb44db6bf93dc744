/*
 * A box item whose price and award come from the speedUp booster.
 */
using UnityEngine;

public class MysteryBoxBonusSpeedUp : MysteryBoxBonusBooster {
    protected override Booster booster() {
        return GSceneGame.boosters.speedUp;
    }
}
