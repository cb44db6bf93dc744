/*
 * Asks Play to show the leaderboards and logs the request.
 */
using UnityEngine;

public class ButtonLeaderboards : GUIButton
{
    protected override void action()
    {
        Play.showLeaderboards();
        Debug.Log("Requesting leaderboards");
    }
}
