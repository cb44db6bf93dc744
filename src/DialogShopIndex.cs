/*
 * Shop landing page that shows the fly count; each time it finishes showing it advances the
 * introduction sequence.
 */
using UnityEngine;

public class DialogShopIndex : DialogShop
{
//   Inspector
//---------------------------------------------------
    public TextMesh FliesCounter;
    
    protected override void onShowOver()
    {
        // SequenceMarker 0 plays "IndexBerriesIn" and becomes 1; 1 plays "IndexFliesIn" and
        // becomes 2; other values play nothing, so each entry runs once and in order.
        switch (GSceneGame.obj.iPlayer.SequenceMarker)
        {
            case 0: GSceneGame.obj.iPlayer.enter("IndexBerriesIn", this);
                        GSceneGame.obj.iPlayer.SequenceMarker += 1;
                        break;
            case 1: GSceneGame.obj.iPlayer.enter("IndexFliesIn", this);
                        GSceneGame.obj.iPlayer.SequenceMarker += 1;
                        break;
            default: break;
        }
        
        base.onShowOver();
    }
    
    public override void updateUI()
    {
        FliesCounter.text = "" + GSceneGame.fliesAmount();
    }
}
