/*
 * The main menu dialog. On show it sets the Mode4 lock animation and shakes the bonus button after
 * a new startup bonus unlock; it also starts the IntroductionPlayer when the introduction has not
 * been played. play, shop and berries hide the version tag and run their next step in the hide
 * callback. escape either flips back from the bonus table or quits.
 */
using UnityEngine;

public class DialogIntro : GUIDialog2 {
    public Rotator rotatorAds;
    public TextMesh VersionTag;

    public GameObject ButtonLocked;
    public GameObject ButtonBonuses;
    public GameObject ButtonBonusesGlow;

    public AudioClip UnlockSound;

    bool SwitchedToBonuses;

    protected override void onShow()
    {
        if (App.mode4Unlocked()) {
            ButtonLocked.animation.Play("Unlocked");
        } else {
            ButtonLocked.animation.Play("Locked");
        }

        if (GSceneGame.startupBonusTable.newItemUnlocked()) {
            ButtonBonuses.animation.Play("Shake");
            // Clearing the flag straight away makes the shake happen only on the first show after
            // an unlock.
            GSceneGame.startupBonusTable.clearNewItemUnlockedFlag();
        }

        rotatorAds.reset();
        GSceneGame.obj.dialogHUD.animation.Play("HideHiScore");
    }

    protected override void onShowOver()
    {
        VersionTag.text = App.Version;
        VersionTag.gameObject.SetActive(true);

        // The player is active only until the introduction is played; enter does nothing while it
        // is inactive.
        GSceneGame.obj.iPlayer.activate(!App.introductionPlayed());
        GSceneGame.obj.iPlayer.enter("IntroIn", this);
    }

    protected override void onHideOver()
    {
    }

    public override void escape()
    {
        // Escape is ignored while any of these three overlay dialogs is active.
        if (!GSceneGame.obj.dialogConfirmMode4Unlock.gameObject.activeSelf &&
            !GSceneGame.obj.dialogMysteryBoxSmall.gameObject.activeSelf &&
            !GSceneGame.obj.dialogMysteryBoxLarge.gameObject.activeSelf) {
            if (SwitchedToBonuses) {
                toggleBonusTable();
            } else {
                Application.Quit();
                Debug.Log("Application.Quit() requested");
            }
        }
    }

    public void play()
    {
        VersionTag.gameObject.SetActive(false);

        // Flight mode and the ready state are set only inside the hide callback.
        hide("Play", delegate() {
            GSceneGame.setFlightMode(EFlightMode.Default);
            GSceneGame.activateReady();
        });
    }

    public void shop()
    {
        VersionTag.gameObject.SetActive(false);

        hide("Shop", delegate() {
            GSceneGame.obj.dialogShopIndex.showStandalone(this);
        });
    }

    public void berries()
    {
        VersionTag.gameObject.SetActive(false);

        hide("Shop", delegate() {
            GSceneGame.obj.dialogShopInitializeBerries.showStandalone(this);
        });
    }

    public void unlockMode4()
    {
        // Input stays off until Play4ButtonAnimationEventNotifier.unlockingOver turns it back on.
        enableDialog(false);

        GSceneGame.sound.play(UnlockSound);
        ButtonLocked.animation.Play("Unlocking");
    }

    public void toggleBonusTable(GUIDialog2.DialogAction postAction = null)
    {
        if (!SwitchedToBonuses) {
            transition("SwitchToBonuses", postAction);
            ButtonBonuses.animation.Play("Turn");
        } else {
            transition("SwitchToIntro", postAction);
            ButtonBonuses.animation.Play("Back");
        }

        // The flag flips when the transition starts, not when it ends.
        SwitchedToBonuses = !SwitchedToBonuses;
    }
}
