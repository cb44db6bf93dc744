/*
 * Pre-flight Ready screen: on show it plays the intro tune, marks the flight as reborn or not, and
 * lights the tag for the active difficulty. Only after the show animation ends does it move the
 * game into the state where the mockup bird waits to start flying.
 */
using UnityEngine;

public class DialogReady : GUIDialog2
{
//   Inspector
//---------------------------------------------------
    public Transform BirdMockupPosition;
    public Transform ModeTagsGroup;
    public GameObject ModeTagEasy;
    public GameObject ModeTagNormal;
    public GameObject ModeTagHard;
    public GameObject ModeTagMode4;
    public GameObject TagReborn;
    
    protected override void onShow()
    {
        GSceneGame.sound.play(GSceneGame.sound.IntroTune);
        
        // Only Default plays the HUD hi-score animation and hides the reborn tag; Rebirth shows
        // the tag, and any other flight mode leaves TagReborn as it was.
        if (GSceneGame.flightMode() == EFlightMode.Default)
        {
            GSceneGame.obj.dialogHUD.animation.Play("ShowHiScore");
            
            TagReborn.SetActive(false);
        }
        else if (GSceneGame.flightMode() == EFlightMode.Rebirth)
        {
            TagReborn.SetActive(true);
        }
        
        // Clearing first leaves one difficulty tag even when the level changed since the last
        // showing.
        com.hierarchy.activateChildren(ModeTagsGroup, false);
        switch (GSceneGame.activeMode().Level)
        {
            case GSceneGame.DifficultyMode.DifficultyLevel.Easy:
                ModeTagEasy.SetActive(true);
                break;
            
            case GSceneGame.DifficultyMode.DifficultyLevel.Normal:
                ModeTagNormal.SetActive(true);
                break;
            
            case GSceneGame.DifficultyMode.DifficultyLevel.Hard:
                ModeTagHard.SetActive(true);
                break;
            
            case GSceneGame.DifficultyMode.DifficultyLevel.Mode4:
                ModeTagMode4.SetActive(true);
                break;
            
            default:
                Debug.LogWarning("Unsupported Game Mode");
                break;
        }
    }
    
    /// <summary>
    /// The waiting-to-fly state begins here, after the show animation completes, rather than in
    /// onShow.
    /// </summary>
    protected override void onShowOver()
    {
      GSceneGame.setState(GameState.MockupWaitsToStartFlying);
    }
}
