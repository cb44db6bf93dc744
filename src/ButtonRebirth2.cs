/*
 * Spends Rebirth2Price berries for a rebirth through the outro dialog, or falls back to home()
 * when the balance is short.
 */
using UnityEngine;

public class ButtonRebirth2 : GUIButton
{
    protected override void action()
    {
        // Same as ButtonRebirth but priced with Rebirth2Price.
        if (GSceneGame.berriesAmount() >= GSceneGame.Rebirth2Price) {
            GSceneGame.addBerries(-GSceneGame.Rebirth2Price);
            GSceneGame.obj.dialogOutro.reborn();
        } else {
            Debug.LogError("Improbable: Not enough berries");
            GSceneGame.obj.dialogOutro.home();
        }

        // Saving after either branch persists the berries spent on a successful rebirth.
        App.saveSettings();
    }
}
