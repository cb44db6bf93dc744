/*
 * Button that asks Unity to quit the application and prints "Quit".
 */
using UnityEngine;

public class DialogQuitQuit : GUIButton
{
    protected override void action()
    {
        Application.Quit();
        print("Quit");
    }
}
