/*
 * Runs the same draw as the base dialog, but spends App.MysteryBoxLargeSpendBerries on show.
 */
using UnityEngine;

public class DialogMysteryBoxLarge : DialogMysteryBox {
    protected override void onShow()
    {
        awardRandomBonuses(App.MysteryBoxLargeSpendBerries);
    }
}
