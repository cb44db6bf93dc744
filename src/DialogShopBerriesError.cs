/// <summary>
/// Page shown when the store is not ready in time. During the introduction it plays "BerriesIn" and
/// opens the free-berries popup with this page as parent.
/// </summary>
public class DialogShopBerriesError : DialogShop
{
    protected override void onShowOver()
    {
        if (GSceneGame.obj.iPlayer.isActive())
        {
            GSceneGame.obj.iPlayer.enter("BerriesIn", this);
            
            // show DialogShopFreeBerries:
            GSceneGame.obj.dialogShopFreeBerries._ParentDialog = this;
            GSceneGame.obj.dialogShopFreeBerries.show();
        }
        
        base.onShowOver();
    }
}
