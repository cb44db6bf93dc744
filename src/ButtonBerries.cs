/// <summary>
/// Plays the player's "IndexBerriesOut" exit on the shop index, then forwards to store
/// initialization for berries.
/// </summary>
public class ButtonBerries : GUIButton
{
    protected override void action()
    {
        GSceneGame.obj.iPlayer.exit("IndexBerriesOut", GSceneGame.obj.dialogShopIndex, delegate()
        {GSceneGame.obj.dialogShopIndex.forward(GSceneGame.obj.dialogShopInitializeBerries);}
        );
    }
}
