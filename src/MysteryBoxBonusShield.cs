/*
 * A box item whose price and award come from the shield booster.
 */
using UnityEngine;

public class MysteryBoxBonusShield : MysteryBoxBonusBooster {
    protected override Booster booster() {
        return GSceneGame.boosters.shield;
    }
}
