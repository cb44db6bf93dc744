/*
 * Fades the renderer's material alpha between zero and the alpha it had before the fade. The
 * object is activated to fade in and deactivated after fading out. The GUIControl on the same
 * object is disabled as soon as a fade-out starts and is re-enabled only when a fade-in completes.
 */
using UnityEngine;

public class GUIFader : MonoBehaviour 
{
	public delegate void FaderAction();
	
	public float AppearTime = 1.0f;
	public float DisappearTime = 1.0f;	
	
	public string PostShow = null;
	public string PostHide = null;
	
	private FaderAction PostAppearAction = null;
	
	private bool IsActive = false;
	private bool Show = false;
	private float AlphaMax = 0;
	private float TimeCurrent = 0;
	
	// Use this for initialization
	void Start () 
	{		
	}
	
	// Update is called once per frame
	void Update () {
		if (IsActive) 
		{
			TimeCurrent += Time.deltaTime;
			
			if (Show) 
			{
				if (TimeCurrent > AppearTime)
				{
					// Clamping makes the colour line below set exactly AlphaMax on the final
					// frame. Example: AppearTime 0.5 and AlphaMax 1 give alpha 0.4 after 0.2 s.
					TimeCurrent = AppearTime;
					IsActive = false;
					
					if (PostAppearAction != null)
					{
						// Runs once, then is cleared; it runs before the control is re-enabled.
						PostAppearAction();
						PostAppearAction = null;
					}
					
					enableGUIElement (true);
				}			
				
				renderer.material.color = new Color (renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, TimeCurrent/AppearTime*AlphaMax);
			} 
			else 
			{
				if (TimeCurrent > DisappearTime) 
				{
					TimeCurrent = DisappearTime;
					IsActive    = false;
					gameObject.SetActive (false);
					// Restoring full alpha on the hidden object lets the next appear read it back
					// as AlphaMax.
					renderer.material.color = new Color (renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, AlphaMax);
				} 
				else
				{					
					// Example: AlphaMax 0.8 and DisappearTime 1 give alpha 0.6 after 0.25 s.
					renderer.material.color = new Color (renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, AlphaMax-TimeCurrent/DisappearTime*AlphaMax);		
				}					
			}
		}
	}
	
	public void appear()
	{
		// A fade still running keeps the full alpha it started from.
		if (!IsActive) AlphaMax = renderer.material.color.a;
		IsActive   = true;
		Show 	   = true;
		TimeCurrent = 0;		

		renderer.material.color = new Color (renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, 0);
		
		if (!gameObject.activeSelf)
			gameObject.SetActive (true);
	}
	
	public void appear(FaderAction action)
	{
		PostAppearAction = action;
		appear ();
	}
	
	public void disappear()
	{
		// A fade still running keeps the full alpha it started from.
		if (!IsActive) AlphaMax = renderer.material.color.a;
		IsActive   = true;
		Show 	   = false;
		TimeCurrent = 0;
		
		if (!gameObject.activeSelf)
			gameObject.SetActive (true);
			
		enableGUIElement (false);	
	}
	
	
	
	private void enableGUIElement (bool doEnable)
	{
		GUIControl guiControl = GetComponent<GUIControl>();
		
		if (guiControl != null) {
			guiControl.activate (doEnable);
		}
	}
}
