/// <summary>
/// Base for shop pages, which share the berry counter panel of DialogShopCommon.
/// </summary>
public class DialogShop : GUIDialog2
{
    protected override void onHide() {
        // Closes the shared panel only when no target dialog follows and this page owns the panel.
        if (targetDialog() == null
            && GSceneGame.obj.dialogShopCommon.keyDialog() == this)
            // this dialog was the last dialog that might have opened the shopCommon dialog
            GSceneGame.obj.dialogShopCommon.hide();
    }
    
    /// <summary>
    /// Opens the shop from outside it, claiming the shared panel so that hiding this page also
    /// hides the panel.
    /// </summary>
    public void showStandalone(GUIDialog2 returnDialog)
    {
        setReturn(returnDialog);
        show();
        GSceneGame.obj.dialogShopCommon.show();
        GSceneGame.obj.dialogShopCommon.setKeyDialog(this);
    }
}
