/// <summary>
/// Hides the flies shop dialog on the shared GSceneGame.obj when its action runs.
/// </summary>
public class ButtonFliesBack : GUIButton
{
	protected override void action()
	{
		GSceneGame.obj.dialogShopFlies.hide();
	}
}
