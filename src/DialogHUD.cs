/*
 * The in-game HUD dialog. updateUI writes the berry count, the fly count and the active mode's
 * high score into its text meshes.
 */
using UnityEngine;


public class DialogHUD : GUIDialog2
{
    public TextMesh BerriesText;
    public TextMesh FliesText;
    public TextMesh HiScoreText;
    
    public Counter counter;
    public EnergyBar energyBar;

    public override void updateUI() {
        BerriesText.text = string.Empty + GSceneGame.berriesAmount();
        FliesText.text = string.Empty + GSceneGame.fliesAmount();
        HiScoreText.text = string.Empty + GSceneGame.activeMode().HiScore;
    }
}
