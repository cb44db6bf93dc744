using UnityEngine;

public class GUIControl : MonoBehaviour 
{
	/// <summary>
	/// While inactive, Update skips process, so a subclass gets no input. Dialogs switch this in
	/// bulk.
	/// </summary>
	private bool ControlActive = true;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (ControlActive) {
			process ();
		}
	}
	
	protected virtual void process()
	{
	}
	
	public void activate(bool doActivate)
	{
		ControlActive = doActivate;
	}
	
	public bool isActive()
	{
		return ControlActive;
	}	
}
