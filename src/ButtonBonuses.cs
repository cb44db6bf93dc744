/*
 * Pressing it flips the intro dialog between its main view and the bonus table.
 */
using UnityEngine;

public class ButtonBonuses : GUIButton
{
    protected override void action()
    {
        GSceneGame.obj.dialogIntro.toggleBonusTable();
    }
}
