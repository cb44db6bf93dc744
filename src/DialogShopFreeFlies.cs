/// <summary>
/// Free-flies popup. After hiding it plays "FliesOut", marks the introduction as played and saves.
/// It then gives the header to the flies shop, sets that shop to return to dialogGo, and hides it.
/// </summary>
public class DialogShopFreeFlies : GUIDialog2
{
    protected override void onHideOver()
    {
        GSceneGame.obj.iPlayer.exit("FliesOut", this, delegate()
      {
          App.setIntroductionPlayed();
          App.saveSettings();
          
          // go to fly shop:
          GSceneGame.obj.dialogShopCommon.setKeyDialog(GSceneGame.obj.dialogShopFlies);
          GSceneGame.obj.dialogShopFlies.setReturn(GSceneGame.obj.dialogGo);
          
          GSceneGame.obj.dialogShopFlies.hide();
      }
      );
    }
}
