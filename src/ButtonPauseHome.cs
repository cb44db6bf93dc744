/*
 * Pressing it calls home() on the pause dialog.
 */
using UnityEngine;

public class ButtonPauseHome : GUIButton {
    protected override void action() {
        GSceneGame.obj.dialogPause.home();
    }
}
