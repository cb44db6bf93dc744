/*
 * A box item whose price and award come from the surprise booster.
 */
using UnityEngine;

public class MysteryBoxBonusSurprise : MysteryBoxBonusBooster {
    protected override Booster booster() {
        return GSceneGame.boosters.surprise;
    }
}
