/// <summary>
/// Moves the shop forward from the index page to the boosters page.
/// </summary>
public class ButtonBoosters : GUIButton
{
    protected override void action()
    {
        GSceneGame.obj.dialogShopIndex.forward(GSceneGame.obj.dialogShopBoosters);
    }
}
