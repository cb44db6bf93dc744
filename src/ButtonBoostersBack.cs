/// <summary>
/// Hides the boosters shop dialog on the shared GSceneGame.obj when its action runs.
/// </summary>
public class ButtonBoostersBack : GUIButton
{
	protected override void action()
	{
		GSceneGame.obj.dialogShopBoosters.hide();
	}
}
