/// <summary>
/// Replaces the no-berries page with store initialization, setting the boosters page as its return.
/// </summary>
public class ButtonBuyBerries : GUIButton
{
    protected override void action()
    {
        GSceneGame.obj.dialogShopNoBerries.switchTo(GSceneGame.obj.dialogShopInitializeBerries, GSceneGame.obj.dialogShopBoosters);
    }
}
