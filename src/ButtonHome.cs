/*
 * Pressing it calls home() on the outro dialog.
 */
using UnityEngine;

public class ButtonHome : GUIButton {
    protected override void action() {
        GSceneGame.obj.dialogOutro.home();
    }
}
