/*
 * A button for one cell of the startup bonus table, with locked, unlocked and claimed states shown
 * by three materials. Pressing a locked cell only plays a sound; pressing an unlocked one claims
 * it and applies its award. When a press leaves no locked or unclaimed cell, the intro flips back
 * and the table resets after the transition.
 */
using UnityEngine;

public class StartupBonusItem : GUIButton {
    public int Berries;
    public GameObject Image;
    public Material MaterialLocked;
    public Material MaterialUnlocked;
    public Material MaterialClaimed;

    bool Unlocked;
    bool Claimed;

    void Awake()
    {
        // Before init both flags are false, so the locked material shows.
        updateImage();
    }

    protected override void action()
    {
        if (locked()) {
            GSceneGame.sound.play(GSceneGame.sound.StartupBonusLocked);
        } else if (!claimed()) {
            GSceneGame.sound.play(GSceneGame.sound.StartupBonusClaimed);

            // Claiming first lets the table checks below count this cell as claimed.
            claim();
            Dbg.log("Claimed!");

            if (GSceneGame.startupBonusTable.getFirstLocked() == null && GSceneGame.startupBonusTable.getFirstUnclaimed() == null) {
                Debug.Log("No more locked or unclaimed items. Resetting table.");

                GSceneGame.obj.dialogIntro.toggleBonusTable(delegate() {
                    GSceneGame.startupBonusTable.reset();
                    App.saveSettings();
                });
            }

            // Saves the claim now; on a full table, the callback saves again after the reset.
            App.saveSettings();
        } else {
            Dbg.log("Item already claimed.");
        }
    }

    public void init(bool unlocked, bool claimed)
    {
        Unlocked = unlocked;
        Claimed = claimed;
        updateImage();
    }

    public bool locked()
    {
        return !Unlocked;
    }

    public bool unlocked()
    {
        return Unlocked;
    }

    public void unlock()
    {
        Unlocked = true;
        Claimed = false;
        updateImage();
    }

    public bool claimed()
    {
        return Claimed;
    }

    public void claim()
    {
        // Claiming also unlocks, so a claimed cell never reads as locked.
        Unlocked = true;
        Claimed = true;

        updateImage();
        applyAwards();
    }

    public void reset()
    {
        Unlocked = false;
        Claimed = false;

        updateImage();
    }

    void updateImage()
    {
        if (locked()) {
            setImage(MaterialLocked);
        } else if (claimed()) {
            setImage(MaterialClaimed);
        } else {
            setImage(MaterialUnlocked);
        }
    }

    void setImage(Material mtl)
    {
        Image.renderer.material = mtl;
    }

    protected virtual void applyAwards()
    {
        GSceneGame.addBerries(Berries);
    }
}
