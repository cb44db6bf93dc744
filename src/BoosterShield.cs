/*
 * On activation it fills flappy's energy and shows the HUD energy bar. It stays active until
 * energy falls below 2 or stop is called, and then it restores default energy and hides the bar.
 */
using UnityEngine;


public class BoosterShield : Booster
{
  	private bool BoosterActive = false;

    public BoosterShield()
    {
    }

    public override string name() { return "Shield"; }

    public override int price() { return 5; }

    protected override bool activate()
    {
        BoosterActive = true;

        GSceneGame.obj.flappy.setEnergyFull();
        GSceneGame.obj.dialogHUD.energyBar.show();

        return true;
    }

    protected override void deactivate()
    {
       BoosterActive = false;
    }

    protected override bool process()
    {
		// If flappy is gone, the booster ends at once without touching energy or the bar.
		if (GSceneGame.obj.flappy == null)
			return false;

        if (GSceneGame.obj.flappy.energy() < 2)
            BoosterActive = false;

        if (BoosterActive)
        {
            return true;
        }
        else
        {
            GSceneGame.obj.flappy.setEnergyDefault();
            GSceneGame.obj.dialogHUD.energyBar.hide();

            return false;
        }
    }
}
