/*
 * Runs the introduction player's IntroOut exit, then opens the shop from the intro dialog. The
 * shop opens at once when the player is inactive.
 */
using UnityEngine;

public class ButtonShop : GUIButton {
    protected override void action() {
        GSceneGame.obj.iPlayer.exit("IntroOut", GSceneGame.obj.dialogIntro,
                                    delegate() {
                                        GSceneGame.obj.dialogIntro.shop();
                                    });
    }
}
