/*
 * Free-berries popup. After it hides, the "BerriesOut" exit plays and then its parent shop page
 * hides.
 */
using UnityEngine;

public class DialogShopFreeBerries : GUIDialog2
{
    [HideInInspector]
    public DialogShop _ParentDialog;
    
    protected override void onHideOver()
    {
      GSceneGame.obj.iPlayer.exit("BerriesOut", this, delegate()
      {
          _ParentDialog.hide();
      }
      );
    }
}
