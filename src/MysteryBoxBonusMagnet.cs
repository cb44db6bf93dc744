/*
 * A box item whose price and award come from the magnet booster.
 */
using UnityEngine;

public class MysteryBoxBonusMagnet : MysteryBoxBonusBooster {
	protected override Booster booster() {
		return GSceneGame.boosters.magnet;
	}
}
