/*
 * Shared berry-count header over the shop pages. KeyDialog records which page owns it;
 * DialogShop.onHide hides this header when that page closes with no target, and this onHide clears
 * the owner.
 */
using UnityEngine;

public class DialogShopCommon : GUIDialog2
{
//   Inspector
//---------------------------------------------------
    public TextMesh BerriesCounter;
    private DialogShop KeyDialog;
    
    public override void updateUI()
    {
        BerriesCounter.text = "" + GSceneGame.berriesAmount();
    }
    
    protected override void onHide()
    {
        KeyDialog = null;
    }
    
    public void flashBerriesCount()
    {
        BerriesCounter.animation.Play();
    }
    
    public void setKeyDialog(DialogShop dialog)
    {KeyDialog = dialog;}
    
    public DialogShop keyDialog()
    {return KeyDialog;}
}
