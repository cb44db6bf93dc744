/*
 * Plays introduction clips on this object while activated, and keeps the related dialog disabled
 * during each clip. Update polls every frame. When the clip stops, it runs the stored callback
 * once and, after an enter, re-enables the dialog.
 */
using UnityEngine;

public class IntroductionPlayer : MonoBehaviour {
    public delegate void Action();

    public GameObject GroupUI;
    public int SequenceMarker;
    bool Activated;
    string ClipName;

    Action PostAction;

    GUIDialog2 ActiveDialog;
    bool Entering;

    void Start()
    {
    }

    void Update()
    {
        if (ClipName != null && !animation.IsPlaying(ClipName)) {
            ClipName = null;

            if (PostAction != null) {
                PostAction.Invoke();
                PostAction = null;
            }

            if (ActiveDialog != null && Entering) {
                ActiveDialog.enableDialog(true);
            }
        }
    }

    public void activate(bool doActivate)
    {
        Activated = doActivate;
        GroupUI.SetActive(Activated);
        // Escape stays blocked while the introduction runs.
        GUICom.enableEscape(!Activated);

        if (Activated) {
            reset();
        }
    }

    public bool isActive()
    {
        return Activated;
    }

    public void reset()
    {
        SequenceMarker = 0;
    }

    public void enter(string clipName, GUIDialog2 dialog)
    {
        if (Activated) {
            Entering = true;
            play(clipName, dialog, null);
        }
    }

    public void exit(string clipName, GUIDialog2 dialog, Action action)
    {
        if (Activated) {
            Entering = false;
            play(clipName, dialog, action);
        } else {
            // When inactive the callback runs at once, so action must not be null on this path.
            action.Invoke();
        }
    }

    void play(string clipName, GUIDialog2 dialog, Action action)
    {
        ActiveDialog = dialog;

        if (ActiveDialog != null) {
            ActiveDialog.enableDialog(false);
        }

        // A new play replaces any pending callback, so the earlier one never runs.
        PostAction = action;
        ClipName = clipName;
        animation.Play(ClipName);
    }
}
