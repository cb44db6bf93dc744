/*
 * Spends RebirthPrice berries to revive the player through the outro dialog, or sends the player
 * home if the balance falls short.
 */
using UnityEngine;


public class ButtonRebirth : GUIButton {
    protected override void action() {
        if (GSceneGame.berriesAmount() >= GSceneGame.RebirthPrice) {
            GSceneGame.addBerries(-GSceneGame.RebirthPrice);
            GSceneGame.obj.dialogOutro.reborn();
        } else {
            Debug.LogError("Improbable: Not enough berries");
            GSceneGame.obj.dialogOutro.home();
        }

		// Saves on both paths, so a deduction persists.
		App.saveSettings ();
    }
}
