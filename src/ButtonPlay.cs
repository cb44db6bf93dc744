/*
 * Applies normal mode, then starts play from the intro dialog.
 */
using UnityEngine;

public class ButtonPlay : GUIButton {
    protected override void action() {
        GSceneGame.applyMode(GSceneGame.inst.ModeNormal);        
        GSceneGame.obj.dialogIntro.play();
    }
}
