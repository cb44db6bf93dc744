/// <summary>
/// Grants the free fly amount, then hides the free-flies popup, which then routes to the flies
/// shop.
/// </summary>
public class ButtonGetFreeFlies : GUIButton
{
    protected override void action()
    {
        GSceneGame.addFlies(App.FreeFliesAmount);
        GSceneGame.obj.dialogShopFreeFlies.hide();
    }
}
