/*
 * Opens the shop from the outro dialog instead of reviving the player.
 */
using UnityEngine;

public class ButtonRebirthNoBerries : GUIButton {
    protected override void action() {
        GSceneGame.obj.dialogOutro.shop();
    }
}
