/*
 * Drives the end-of-flight screen. onShow rolls the score counter to the final score. It then
 * either compares the score with the previous one by lighting one of the equal, greater-than or
 * less-than signs or, on a new record, plays the hi-score animation and sound. It also shows the
 * tag for the active difficulty and picks the rebirth button that the berries allow. reborn and
 * shop only set a flag before calling restart or home. Those two hide the dialog, and their hide
 * callbacks read the flag to choose the next scene, clearing it once used.
 */
using UnityEngine;

public class DialogOutro : GUIDialog2
{
//   Inspector
//---------------------------------------------------
    public Rotator rotatorAds;
    public Counter CounterCurrent;
    public Counter CounterPrevious;
    public Transform SignsGroup;
    public GameObject SignEqual;
    public GameObject SignGreaterThan;
    public GameObject SignLessThan;
    public FlightOverTag flightOverTag;
    public Transform ModeTagsGroup;
    public GameObject ModeTagEasy;
    public GameObject ModeTagNormal;
    public GameObject ModeTagHard;
    public GameObject ModeTagMode4;
    public Transform ButtonRebirthGroup;
    public GameObject ButtonRebirth;
    public GameObject ButtonRebirth2;
    public GameObject ButtonRebirthNoBerries;
    public GameObject HiScore;
    /// <summary>
    /// Set by reborn() and read by the restart hide callback, which clears it so that a later plain
    /// restart starts a default flight.
    /// </summary>
    private bool Reborn = false;
    /// <summary>
    /// Set by shop() so that home's hide callback opens the berry shop, with this outro as its
    /// return, instead of fading to the intro; cleared when used.
    /// </summary>
    private bool Shop = false;
    
    protected override void onShow()
    {
        rotatorAds.reset();
        flightOverTag.setNumber(GSceneGame.flightNumber());
        
        GSceneGame.obj.dialogHUD.counter.rollOut(); // pun aici scor la zero ca sa atunci cand ma intorc Ready sa nu am problema
        
        CounterCurrent.reset();
        CounterCurrent.rollTo(GSceneGame.score());
        CounterCurrent._center();
        
        // Hides every comparison sign first, so only the one chosen below stays visible from a
        // previous showing.
        com.hierarchy.activateChildren(SignsGroup, false);
        
        if (!GSceneGame.hiScoreSet())
        {
            // daca nu suntem in cazul cand am batut scorul record mai afisez:
            
            CounterPrevious.reset();
            CounterPrevious.rollTo(GSceneGame.scorePrev());
            CounterPrevious._center();
            
            // Example: a score of 12 against a previous 9 lights the greater-than sign; equal
            // scores fall through to the equal sign.
            if (GSceneGame.score() > GSceneGame.scorePrev())
                // setez semnul ">"
                SignGreaterThan.SetActive(true);
            else if (GSceneGame.score() < GSceneGame.scorePrev())
                // setez semnul "<" 
                SignLessThan.SetActive(true);
            else
                // setez semnul "="
                SignEqual.SetActive(true);
        }
        else
        {
            HiScore.SetActive(true);
            HiScore.animation.Play("HiScoreShow");
            GSceneGame.sound.play(GSceneGame.sound.HiScore);
        }
        
        // Clearing all mode tags before enabling one keeps a single tag when the difficulty
        // changes between flights; an unlisted level leaves none and only logs.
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
        
        // check Rebirth eligibility:
        com.hierarchy.activateChildren(ButtonRebirthGroup, false);
        // RebirthNumber 0 offers the first rebirth at RebirthPrice and 1 the second at
        // Rebirth2Price; any other value leaves every rebirth button hidden, since the group was
        // cleared above.
        if (GSceneGame.RebirthNumber == 0)
        {
            // first rebirth:
            if (GSceneGame.berriesAmount() >= GSceneGame.RebirthPrice)
                ButtonRebirth.SetActive(true);
            else
                ButtonRebirthNoBerries.SetActive(true);
        }
        else if (GSceneGame.RebirthNumber == 1)
        {
            // second rebirth:
            if (GSceneGame.berriesAmount() >= GSceneGame.Rebirth2Price)
                ButtonRebirth2.SetActive(true);
            else
                ButtonRebirthNoBerries.SetActive(true);
        }
    }
    
    /// <summary>
    /// Once the show animation ends, a record switches the hi-score badge to its idle loop.
    /// </summary>
    protected override void onShowOver()
    {
      if (GSceneGame.hiScoreSet())
        HiScore.animation.Play("HiScoreIdle");
    }
    
    /// <summary>
    /// Escape behaves like the Home button.
    /// </summary>
    public override void escape()
    {
      home();
    }
    
    public void restart()
    {
        // The counters and the hi-score badge start their exit animations before the dialog's own
        // hide begins.
        CounterCurrent.rollOut();
        CounterPrevious.rollOut();
        
        if (GSceneGame.hiScoreSet())
          HiScore.animation.Play("HiScoreHide");
        
        hide("Restart", delegate()
        {
            if (Reborn)
            {
                // The rebirth path switches the flight mode and calls activateRebirth with no
                // fade; the default path fades out and then reactivates the Ready screen.
                GSceneGame.setFlightMode(EFlightMode.Rebirth);
                GSceneGame.activateRebirth();
                Reborn = false;
            }
            else
            {
                GSceneGame.setFlightMode(EFlightMode.Default);
                GSceneGame.obj.SceneFaderSolid.fadeOut(0.5f, GSceneGame.reactivateReady);
            }
            // Tags and badge are cleared inside the hide callback rather than up front, so the
            // next onShow starts from a cleared state.
            com.hierarchy.activateChildren(ModeTagsGroup, false);
            HiScore.SetActive(false);
        });
    }
    
    /// <summary>
    /// Marks the restart as a rebirth; the flag is used up in restart's hide callback.
    /// </summary>
    public void reborn()
    {
        Reborn = true;
        restart();
    }
    
    public void home()
    {
        CounterCurrent.rollOut();
        CounterPrevious.rollOut();
        
        if (GSceneGame.hiScoreSet())
          HiScore.animation.Play("HiScoreHide");
        
        hide("Home", delegate()
        {
            com.hierarchy.activateChildren(ModeTagsGroup, false);
            HiScore.SetActive(false);
            if (Shop)
            {
                Shop = false;
                // The shop opens standalone with this outro as its return dialog.
                GSceneGame.obj.dialogShopInitializeBerries.showStandalone(this);
            }
            else
                GSceneGame.obj.SceneFaderSolid.fadeOut(0.5f, GSceneGame.activateIntro);
        });
    }
    
    /// <summary>
    /// Routes Home through the berry shop by way of the Shop flag.
    /// </summary>
    public void shop()
    {
        Shop = true;
        home();
    }
}
