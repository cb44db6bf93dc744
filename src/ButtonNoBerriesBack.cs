public class ButtonNoBerriesBack : GUIButton
{
	protected override void action()
	{
		// This notice sits inside the boosters page and is closed through goBack, not hide.
		GSceneGame.obj.dialogShop.dialogIndex.dialogBoosters.dialogNoBerries.goBack();
	}
}
