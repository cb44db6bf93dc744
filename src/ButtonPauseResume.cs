/*
 * Pressing it asks the pause dialog to resume the game.
 */
using UnityEngine;

public class ButtonPauseResume : GUIButton {
    protected override void action() {
        GSceneGame.obj.dialogPause.resume();
    }
}
