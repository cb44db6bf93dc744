/// <summary>
/// Out-of-berries page whose buyBerries forwards to the berry package shop.
/// </summary>
public class DialogShopNoBerries : DialogShop
{
    public void buyBerries()
    {
        GSceneGame.obj.dialogShopNoBerries.forward(GSceneGame.obj.dialogShopBerries);
    }
}
