/*
 * Switches from the go dialog to the intro dialog, passing null for its other arguments.
 */
using UnityEngine;


public class ButtonGo : GUIButton 
{
    protected override void action() {
        GSceneGame.obj.dialogGo.switchTo(GSceneGame.obj.dialogIntro, null, null, null);
    }
}
