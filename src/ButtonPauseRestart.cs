/*
 * Pressing it asks the pause dialog to restart the game.
 */
using UnityEngine;

public class ButtonPauseRestart : GUIButton {
	protected override void action() {
		GSceneGame.obj.dialogPause.restart();
	}
}
