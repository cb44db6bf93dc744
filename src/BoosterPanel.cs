/*
 * Plays the ShowBoosters and HideBoosters clips for the booster panel, setting Time.timeScale to
 * GSceneGame.TimeScaleOnBoostersShow once it is shown and back to 1 when hiding starts. show and
 * hide start a clip, showOver and hideOver mark its end, and a request made while a clip runs is
 * replayed when that clip ends.
 */
using UnityEngine;

public class BoosterPanel : GUIDialog 
{
	private bool BoostersVisible = false;
	private bool BoostersIntermediate = false;

	private bool LastRequestShow = false;
	private bool LastRequestHide = false;
	
	public Transform ButtonsGroup;
	
	public BoosterPanel() : base() {}

	public void toggleBoosters()
	{
		if (!BoostersVisible) {
			show ();
		} else {
			hide ();
		}
	}
	
	public override void show()
	{
		LastRequestShow = true;
		LastRequestHide = false;
		
		// While a clip runs only the request flags change, and the latest request wins: hide
		// during ShowBoosters makes showOver call hide.
		if (BoostersIntermediate || BoostersVisible)
			return;
		
		BoostersIntermediate = true;
		
		GSceneGame.boosters.updateStates();
		
		animation.Play ("ShowBoosters");
	}
	
	private void showOver()
	{
		BoostersVisible = true;
		BoostersIntermediate = false;
		Time.timeScale = GSceneGame.TimeScaleOnBoostersShow;
		
		if (LastRequestHide)
			hide ();
			
		LastRequestShow = false;

	}

	public override void hide()
	{
		LastRequestShow = false;
		LastRequestHide = true;		
		
		if (BoostersIntermediate || !BoostersVisible)
			return;
		
		BoostersIntermediate = true;
		
		animation.Play ("HideBoosters");
		Time.timeScale = 1;
	}

	public void hideOver()
	{
		BoostersVisible = false;
		BoostersIntermediate = false;
		
		if (LastRequestShow)
			show ();
			
		LastRequestHide = false;
	}
		
	public bool visible()
	{
		return BoostersVisible;
	}
	
	public void updateControls() 
	{
		// Every child of ButtonsGroup must carry a ButtonBooster.
		for (int k=0;k<ButtonsGroup.childCount;k++)
		{
			ButtonsGroup.GetChild(k).GetComponent<ButtonBooster>().updateDisplay ();
		}
	}
}
