/*
 * A box item whose price and award come from the booster a subclass returns; booster() here
 * returns null.
 */
using UnityEngine;

public class MysteryBoxBonusBooster : MysteryBoxBonusItem {
	public override int price() {
        return booster().price();
    }
    
	public override void award(int amount) {
        booster().add(amount);
	}

    protected virtual Booster booster() {
        return null;
    }
}
