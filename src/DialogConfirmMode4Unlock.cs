/*
 * A confirmation dialog. When it is closed through hideAndUnlock, the intro's unlock animation
 * starts in onHideOver; a plain hide unlocks nothing.
 */
using UnityEngine;

public class DialogConfirmMode4Unlock : GUIDialog2 {
    bool UnlockMode4;
    
    protected override void onHideOver() {
        if (UnlockMode4) {
            GSceneGame.obj.dialogIntro.unlockMode4();
            UnlockMode4 = false;
        }
    }

    public void hideAndUnlock() {
        hide();
        UnlockMode4 = true;
    }
}
