/// <summary>
/// Startup screen that fades to the intro once its hide has finished.
/// </summary>
public class DialogStartup : GUIDialog2
{
    protected override void onHideOver()
    {
        GSceneGame.obj.SceneFaderSolid.fadeOut(0.5f, GSceneGame.activateIntro);
    }
}
