/*
 * A button whose action override has an empty body, so a press runs nothing here.
 */
using UnityEngine;

public class ButtonShareGooglePlus : GUIButton {
    protected override void action() {
    }
}
