/*
 * Applies hard mode, then starts play from the intro dialog.
 */
using UnityEngine;

public class ButtonPlayHard : GUIButton
{
    protected override void action()
    {
        GSceneGame.applyMode(GSceneGame.inst.ModeHard);
        GSceneGame.obj.dialogIntro.play();
    }
}
