/*
 * Base for dialogs that hide on Escape and run a per-frame hook; enableDialog switches every
 * GUIControl in the dialog's hierarchy on or off, together with the Escape handling.
 */
using UnityEngine;

public class GUIDialog : MonoBehaviour 
{
	public bool UseEscapeButton = true;

	private bool DialogEnabled = true;
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (DialogEnabled && UseEscapeButton && GUICom.escapeEnabled() && Input.GetKeyDown (KeyCode.Escape))
		    escape ();
		// Runs even while the dialog is disabled; only the Escape check depends on DialogEnabled.
		updateDialog ();
	}
	
	protected virtual void updateDialog () {}
	
	public virtual void show () {}
	public virtual void hide () {}
	
	public virtual void escape () 
	{
		hide ();		
	}
	
	protected virtual void dialogProcess() {}
	
	public void enableDialog (bool enable)
	{
		enableEveryGUIControl (enable);
		DialogEnabled = enable;
	}
	
	public bool dialogEnabled()
	{
		return DialogEnabled;
	}
	
	public void enableEveryGUIControl(bool doActivate)
	{
		enableEveryGUIControl(transform, doActivate);
	}

	/// <summary>
	/// Depth-first over all descendants, children before their parent, and including the root
	/// itself.
	/// </summary>
	protected void enableEveryGUIControl(Transform t, bool doActivate)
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
}
