public class ButtonNoBerriesBack : GUIButton
{
	protected override void action()
	{
		// Hiding the notice returns to the page it was forwarded from.
		GSceneGame.obj.dialogShopNoBerries.hide();
	}
}
