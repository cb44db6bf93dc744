/*
 * Pauses the game and opens the pause dialog on press. show and hide animate the button in and
 * out.
 */
using UnityEngine;

public class ButtonPause : GUIButton {
    protected override void action() {
        GSceneGame.pause(true, true);
        GSceneGame.obj.dialogPause.show();
    }

    public void show()
    {
        gameObject.SetActive(true);
        // Input stays off while ShowPauseButton plays; showOver turns it back on.
        activate(false);
        animation.Play("ShowPauseButton");
    }

    void showOver()
    {
        activate(true);
    }

    public void hide()
    {
        activate(false);
        animation.Play("HidePauseButton");
    }

    void hideOver()
    {
        gameObject.SetActive(false);
    }
}
