using UnityEngine;

public class ButtonRate : GUIButton {
    protected override void action() {
        // Opens the store page through the market URL scheme.
        string url = "market://details?id=com.lanvidor.evbevio.flappy";
        Debug.Log("Opening URL: " + url);
        Application.OpenURL(url);
    }
}
