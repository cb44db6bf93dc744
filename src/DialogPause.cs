/*
 * Pause overlay: on show it lights the resume button that matches the current difficulty and hides
 * the HUD pause button and booster panel. Resume shows the pause button again and unpauses only in
 * its hide callback. Restart and home first set the game state to Undefined, then after hiding
 * fade out to the Ready screen or the intro.
 */
using UnityEngine;

public class DialogPause : GUIDialog2
{
    //   Inspector
    //---------------------------------------------------
    public Transform ResumeGroup;
    public GameObject ButtonResumeEasy;
    public GameObject ButtonResumeNormal;
    public GameObject ButtonResumeHard;
    public GameObject ButtonResumeMode4;
    
    protected override void onShow()
    {
        // Clears every resume variant so one remains for the active level; an unknown level leaves
        // none and logs a warning.
        com.hierarchy.activateChildren(ResumeGroup, false);
        switch (GSceneGame.activeMode().Level)
        {
            case GSceneGame.DifficultyMode.DifficultyLevel.Easy:
                ButtonResumeEasy.SetActive(true);
                break;
            
            case GSceneGame.DifficultyMode.DifficultyLevel.Normal:
                ButtonResumeNormal.SetActive(true);
                break;
            
            case GSceneGame.DifficultyMode.DifficultyLevel.Hard:
                ButtonResumeHard.SetActive(true);
                break;
            
            case GSceneGame.DifficultyMode.DifficultyLevel.Mode4:
                ButtonResumeMode4.SetActive(true);
                break;
            
            default:
                Debug.LogWarning("Unsupported Game Mode");
                break;
        }
        // Resume re-shows only the pause button, not the booster panel hidden here.
        hideExternalControls();
    }
    
    public override void escape()
    {
      resume();
    }
    
    public void resume()
    {
        showExternalControls();
        GSceneGame.obj.hud.buttonPause.show();
        // Unpausing waits for the hide callback, so the game stays paused until that callback
        // runs.
        hide("Resume", delegate()
        {GSceneGame.pause(false, true);});
    }
    
    public void restart()
    {
        // The state changes to Undefined at once, before the hide animation and the fade.
        GSceneGame.setState(GameState.Undefined);
        hide("Restart", delegate()
        {
            GSceneGame.setFlightMode(EFlightMode.Default);
            GSceneGame.obj.SceneFaderSolid.fadeOut(0.5f, GSceneGame.reactivateReady);
        });
    }
    
    public void home()
    {
        GSceneGame.setState(GameState.Undefined);
        hide("Home", delegate()
        {GSceneGame.obj.SceneFaderSolid.fadeOut(0.5f, GSceneGame.activateIntro);});
    }
    
    private void showExternalControls()
    {
      GSceneGame.obj.hud.buttonPause.show();
    }
    
    private void hideExternalControls()
    {
      GSceneGame.obj.hud.buttonPause.hide();
      GSceneGame.obj.hud.boosterPanel.hide();
    }
}
