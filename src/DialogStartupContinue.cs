/// <summary>
/// Continue button that hides the startup dialog, which leads to the intro fade.
/// </summary>
public class DialogStartupContinue : GUIButton
{
    protected override void action()
    {
        GSceneGame.obj.dialogStartup.hide();
    }
}
