/// <summary>
/// Hides the dialogShopInitializeBerries dialog on the shared GSceneGame.obj when its action runs.
/// </summary>
public class ButtonInitializeBack : GUIButton
{
	protected override void action()
	{
		GSceneGame.obj.dialogShopInitializeBerries.hide();
	}
}
