/// <summary>
/// Berry package shop: updateUI refreshes every product button's price tag. After showing, if the
/// introduction player is active, it plays "BerriesIn" and opens the free-berries popup with this
/// page as parent.
/// </summary>
public class DialogShopBerries : DialogShop
{
//   Inspector
//---------------------------------------------------
    public ButtonProduct[] ProductButtons; // set in unity editor
    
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
    
    public override void updateUI()
    {
      foreach (ButtonProduct bp in ProductButtons)
        bp.updateUI();
    }
}
