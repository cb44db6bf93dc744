/*
 * Applies easy mode, then starts play from the intro dialog.
 */
using UnityEngine;

public class ButtonPlayEasy : GUIButton
{
    protected override void action()
    {
        GSceneGame.applyMode(GSceneGame.inst.ModeEasy);
        GSceneGame.obj.dialogIntro.play();
    }
}
