/*
 * When claimed, shows the small mystery box dialog instead of adding berries.
 */
using UnityEngine;

public class StartupBonusItemMysteryBoxSmall : StartupBonusItem
{
    protected override void applyAwards()
    {
        GSceneGame.obj.dialogMysteryBoxSmall.show();
    }
}
