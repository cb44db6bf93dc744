/*
 * Waiting page that starts Store initialization. Each frame it moves to the berry shop once the
 * store is ready, or to the error page when the timeout runs out.
 */
using UnityEngine;

public class DialogShopInitialize : DialogShop
{
    /// <summary>
    /// Seconds left, taken in onShow from either the introduction limit or the normal limit.
    /// </summary>
    private float Timeout;
    
    protected override void updateDialog()
    {
        if (Timeout > 0)
        {
            Timeout -= Time.deltaTime;
            if (Store.initialized())
                switchToDialog(GSceneGame.obj.dialogShopBerries);
        }
        else
            switchToDialog(GSceneGame.obj.dialogShopBerriesError);
    }
    
    protected override void onShow()
    {
        if (!GSceneGame.obj.iPlayer.isActive())
            Timeout = Store.InitializeTimeout;
        else
        {
            Timeout = Store.InitializeTimeoutDuringIntroduction;
        }
        
        Store.initialize();
    }
    
    private void switchToDialog(DialogShop dialog)
    {
        // Hands over header ownership only when this page held it, so the header then closes along
        // with the page that replaces this one.
        if (GSceneGame.obj.dialogShopCommon.keyDialog() == this)
            GSceneGame.obj.dialogShopCommon.setKeyDialog(dialog);
        
        switchTo(dialog, returnDialog());
    }
}
