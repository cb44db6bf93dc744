/*
 * Pressing it asks the outro dialog to restart the game.
 */
using UnityEngine;

public class ButtonRestart : GUIButton {
    protected override void action() {
        GSceneGame.obj.dialogOutro.restart();
    }
}
