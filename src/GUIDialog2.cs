/*
 * Drives a dialog through show, hide and transition clips, keeping its controls disabled while a
 * clip plays. Each call arms a system completion step and an optional user callback, and Update
 * runs both once the clip stops. Hiding can hand over to another dialog: forward and switchTo
 * store a target that hideOverAction shows, passing along the dialog to return to, and a later
 * plain hide reopens that return dialog.
 */
using UnityEngine;

public class GUIDialog2 : MonoBehaviour 
{
	public delegate void DialogAction();
	
	public bool UseEscapeButton = true;
	private bool DialogEnabled  = true;
	
	private const string DefaultShowAnimation = "Show";
	private const string DefaultHideAnimation = "Hide";
	
	private bool AnimationStarted = false;
	private string ActiveClip = null;
	private DialogAction UserAction   = null;
	private DialogAction SystemAction = null;	
	private string SwitchShowClip = null;
	
	private GUIDialog2 TargetDialog = null, ReturnDialog = null, ReturnDialogToSet = null;
	
	// Use this for initialization
	void Start () 
	{		
	}
	
	// Update is called once per frame
	void Update () 
	{		
		if (ActiveClip != null) {
			// A clip missing from the Animation component never starts, so its completion runs at
			// the next Update.
			if (!AnimationStarted || !animation.IsPlaying(ActiveClip))
			{
				// Cleared before the callbacks so that a callback which plays a new clip on this
				// dialog keeps its ActiveClip.
				ActiveClip = null;			
				if (SystemAction != null) SystemAction();
				if (UserAction != null) UserAction();
			}
		}
		
		if (DialogEnabled) 
		{
			if (UseEscapeButton && GUICom.escapeEnabled() && Input.GetKeyDown (KeyCode.Escape)) {
		    		escape ();
		    }
		    updateDialog ();
    	}
	}

	public void show(string clipName = null, DialogAction postAction = null)
	{
		showAction ();		
		onShow ();
		
		// Overwrites any pending actions, so show during a running hide drops that hide's
		// completion; setPostAction must be called after this, not before.
		setAnimationAction (postAction, showOverAction);
		play (clipName == null ? DefaultShowAnimation : clipName);		
	}
	
	public void hide(string clipName = null, DialogAction postAction = null)
	{
		hideAction ();
		onHide ();
		
		setAnimationAction (postAction, hideOverAction);
		play (clipName == null ? DefaultHideAnimation : clipName);				
	}
		
	public void forward(GUIDialog2 targetDialog, string clipHideName = null, string clipShowName = null)
	{		
		if (targetDialog == null)
			Debug.LogWarning ("Forwarding to null dialog");
		
		TargetDialog = targetDialog;
		
		SwitchShowClip = clipShowName;
		
		// Example: A.forward(B) hides A, then B gets A as its return dialog; when B later hides
		// with no target, hideOverAction shows A again.
		ReturnDialogToSet = this;
		
		hide (clipHideName, null);
		// передается ссылка на предыдущий диалог		
	}
	
	public void switchTo(GUIDialog2 targetDialog, GUIDialog2 returnDialog = null, string clipHideName = null, string clipShowName = null)
	{		
		if (targetDialog == null)
			Debug.LogWarning ("Switching to null dialog");
		
		TargetDialog = targetDialog;
		
		SwitchShowClip = clipShowName;
		
		// A null returnDialog clears the target's return dialog, since hideOverAction then passes
		// null.
		ReturnDialogToSet = returnDialog;		
		
		hide (clipHideName, null);		
		// передается ссылка на предыдущий диалог		
	}
	
	public void transition(string clipName, DialogAction postAction = null)
	{
		transitionAction ();
		
		setAnimationAction (postAction, transitionOverAction);
		play (clipName);				
	}
	
	//---------------------------------
	public GUIDialog2 targetDialog()
	{
		return TargetDialog;
	}
	
	public void setReturn(GUIDialog2 returnDialog)
	{
		ReturnDialog = returnDialog;
	}
	
	public GUIDialog2 returnDialog()
	{
		return ReturnDialog;
	}
	
	public void setPostAction(DialogAction postAction)
	{
		UserAction = postAction;
	}
	
	
	public virtual void escape () 
	{
		hide ();		
	}
	
	public void enableDialog (bool enable)
	{
		enableEveryGUIControl (enable);
		DialogEnabled = enable;
	}
	
	public bool dialogEnabled()
	{
		return DialogEnabled;
	}
	
	protected virtual void updateDialog(){}
	public virtual void updateUI(){}
		
	protected virtual void onShow () {}
	protected virtual void onShowOver () {}
	
	protected virtual void onHide () {}
	protected virtual void onHideOver () {}
	
	private void setAnimationAction(DialogAction userAction, DialogAction systemAction)
	{
		UserAction = userAction;
		SystemAction = systemAction;
	}
		
	private void play (string clipName)
	{
		ActiveClip = clipName;
		
		if (animation[ActiveClip])
		{	
			animation.Play(ActiveClip);
			AnimationStarted=true;
		}
		else
			AnimationStarted = false;
	}
	
	private void showAction()
	{
		// Controls stay off until showOverAction.
		gameObject.SetActive (true);
		enableDialog (false);
		updateUI ();
	}
	
	private void showOverAction()
	{
		enableDialog (true);		
		onShowOver ();		
	}
	
	private void hideAction()
	{
		// The object must be active for the hide clip to play and for Update to notice its end.
		gameObject.SetActive (true);
		enableDialog (false);
	}
	
	private void hideOverAction()
	{
		// Deactivation stops this dialog's Update, so it will not notice any later clip on its
		// own.
		gameObject.SetActive (false);
		
		if (TargetDialog != null)
		{
			if (ReturnDialogToSet != null)
			{
				TargetDialog.setReturn (ReturnDialogToSet);
				ReturnDialogToSet = null;
			}
			else
				TargetDialog.setReturn (null);
	
			TargetDialog.show (SwitchShowClip);
			
			SwitchShowClip = null;				
			TargetDialog = null;
		}
		else
		{
		    if (ReturnDialog != null)		 
    		{
                ReturnDialog.show ();
            }
		}

		onHideOver ();
	}
	
	private void transitionAction()
	{
		enableDialog (false);
	}
	
	/// <summary>
	/// Unlike show, this leaves the active state untouched and runs updateUI after the clip, not
	/// before.
	/// </summary>
	private void transitionOverAction()
	{
		enableDialog (true);		
		updateUI ();		
	}

	private void enableEveryGUIControl(Transform t, bool doActivate)
	{
		for (int k=0;k<t.childCount;k++)
		{
			enableEveryGUIControl(t.GetChild (k), doActivate);
		}
		
		GUIControl guiControl = t.GetComponent<GUIControl>();
		if (guiControl) {
			guiControl.activate (doActivate);
		}
	}
	
	private void enableEveryGUIControl(bool doActivate)
	{
		enableEveryGUIControl(transform, doActivate);
	}
}
