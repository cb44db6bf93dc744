/*
 * Passes a press, or the Escape key that key() names, to Dialog.escape, but only while GUICom
 * allows escape.
 */
using UnityEngine;

public class ButtonEscape : GUIButton
{
    public GUIDialog2 Dialog;

    protected override void action()
    {
        if (GUICom.escapeEnabled()) {
            Dialog.escape();
        }
    }

    protected override KeyCode key()
    {
        return KeyCode.Escape;
    }
}
