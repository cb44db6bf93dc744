public class ButtonShopReturn : GUIButton
{
	protected override void action()
	{
		// Closes the whole shop: the index page owns the shared panel, which closes with it.
		GSceneGame.obj.dialogShopIndex.hide();
	}
}
