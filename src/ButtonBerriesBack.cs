/// <summary>
/// Hides the berries shop dialog on the shared GSceneGame.obj when its action runs.
/// </summary>
public class ButtonBerriesBack : GUIButton
{
	protected override void action()
	{
		GSceneGame.obj.dialogShopBerries.hide();
	}
}
