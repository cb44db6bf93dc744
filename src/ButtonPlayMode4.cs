/*
 * Starts play in Mode4 once it is unlocked. Otherwise it offers the unlock confirmation when
 * berries reach App.BerriesToUnlockMode4, or else opens the berries shop.
 */
using UnityEngine;

public class ButtonPlayMode4 : GUIButton
{
    protected override void action()
    {
        if (App.mode4Unlocked()) {
            GSceneGame.applyMode(GSceneGame.inst.Mode4);
            GSceneGame.obj.dialogIntro.play();
        } else {
            if (GSceneGame.berriesAmount() >= App.BerriesToUnlockMode4) {
                GSceneGame.obj.dialogConfirmMode4Unlock.show();
            } else {
                GSceneGame.obj.dialogIntro.berries();
            }
        }
    }
}
