/*
 * When claimed, shows the large mystery box dialog instead of adding berries.
 */
using UnityEngine;

public class StartupBonusItemMysteryBoxLarge : StartupBonusItem
{
    protected override void applyAwards()
    {
        GSceneGame.obj.dialogMysteryBoxLarge.show();
    }
}
