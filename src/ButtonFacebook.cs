/*
 * Opens a fixed web page with Application.OpenURL when pressed.
 */
using UnityEngine;

public class ButtonFacebook : GUIButton
{
    protected override void action()
    {
        Application.OpenURL("https://www.facebook.com/pages/Flapworld/000000000000000");
    }
}
