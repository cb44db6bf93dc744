/// <summary>
/// Grants the free berry amount, then hides the free-berries popup, whose hide closes its parent
/// page.
/// </summary>
public class ButtonGetFreeBerries : GUIButton
{
    protected override void action()
    {
        GSceneGame.addBerries(App.FreeBerriesAmount);
        GSceneGame.obj.dialogShopFreeBerries.hide();
    }
}
