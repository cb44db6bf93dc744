/*
 * Deducts the unlock price without checking the balance; ButtonPlayMode4 only opens this
 * confirmation once the berries suffice.
 */
using UnityEngine;

public class ButtonUnlockMode4 : GUIButton {
    protected override void action() {
        GSceneGame.addBerries(-App.BerriesToUnlockMode4);

        App.unlockMode4();
        GSceneGame.obj.dialogConfirmMode4Unlock.hideAndUnlock();
    }
}
