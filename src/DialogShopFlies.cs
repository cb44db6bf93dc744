/*
 * Flies shop page showing the fly count and how many berries a conversion would give. During the
 * introduction it plays "FliesIn" and opens the free-flies popup.
 */
using UnityEngine;

public class DialogShopFlies : DialogShop
{
//   Inspector
//---------------------------------------------------
    public TextMesh FliesCounter;
    public TextMesh ConvertButtonText;
    
    protected override void onShowOver()
    {
        if (GSceneGame.obj.iPlayer.isActive())
        {
            GSceneGame.obj.iPlayer.enter("FliesIn", this);
            GSceneGame.obj.dialogShopFreeFlies.show();
        }
        
        base.onShowOver();
    }
    
    public override void updateUI()
    {
        FliesCounter.text = "" + GSceneGame.fliesAmount();
        // Integer division: 47 flies at a rate of 10 show 4.
        ConvertButtonText.text = "" + GSceneGame.fliesAmount() / App.FliesConversionRate;
    }
}
