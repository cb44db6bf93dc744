/*
 * A box item that costs one budget berry and grants as many berries as it was picked.
 */
using UnityEngine;

public class MysteryBoxBonusItemBerry : MysteryBoxBonusItem {
    public override int price() {
        return 1;
    }

    public override void award(int amount)
    {
        GSceneGame.addBerries(amount);
    }
}
