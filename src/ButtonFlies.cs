/// <summary>
/// Plays the "IndexFliesOut" exit on the shop index, then forwards to the flies shop page.
/// </summary>
public class ButtonFlies : GUIButton
{
    protected override void action()
    {
        GSceneGame.obj.iPlayer.exit("IndexFliesOut", GSceneGame.obj.dialogShopIndex, delegate()
        {GSceneGame.obj.dialogShopIndex.forward(GSceneGame.obj.dialogShopFlies);}
        );
    }
}
