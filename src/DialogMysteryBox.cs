/*
 * Fills a mystery box by random picks within a berry budget; the base onShow spends
 * App.MysteryBoxSmallSpendBerries.
 */
using UnityEngine;
using System.Collections.Generic;

public class DialogMysteryBox : GUIDialog2 {
    public MysteryBoxBonusItem[] BonusItems;
    public TextMesh BerriesAmount;

    protected override void onShow()
    {
        awardRandomBonuses(App.MysteryBoxSmallSpendBerries);
    }

    protected void awardRandomBonuses(int berriesAmount) {
        if (BonusItems.Length == 0) {
            Debug.LogWarning("No Mystery Box bonus items added! Skipping generation.");
            return;
        }

        foreach (MysteryBoxBonusItem bonusItem in BonusItems) {
            bonusItem.reset();
        }

        List<MysteryBoxBonusItem> list = new List<MysteryBoxBonusItem>(BonusItems);
        
		// Items priced above the remaining budget are dropped for good, because the budget only
		// shrinks. With a budget of 5 and prices 1 and 3, picking 3 leaves 2, so only 1-priced
		// items remain. The loop ends once nothing fits, given positive prices.
		while (true) {
			for (int i = list.Count - 1; i >= 0; i--) {
                if (list[i].price() > berriesAmount) {
					list.RemoveAt(i);
				}
			}

			if (list.Count > 0) {
				MysteryBoxBonusItem item = list[Random.Range(0, list.Count)]; 
				item.add(1);
                berriesAmount -= item.price();
			} else {
				break;
			}
		}
    }
}
