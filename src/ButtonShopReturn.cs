/// <summary>
/// Hides the shop index dialog on the shared GSceneGame.obj when its action runs.
/// </summary>
public class ButtonShopReturn : GUIButton
{
	protected override void action()
	{
		GSceneGame.obj.dialogShopIndex.hide();
	}
}
