/// <summary>
/// Quit-confirmation dialog that adds nothing to GUIDialog2's base behaviour.
/// </summary>
public class DialogQuit : GUIDialog2
{
}
