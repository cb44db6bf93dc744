/*
 * Fires a button's action from its keyboard key, or from a single new touch that lands on this
 * object and plays a click sound.
 */
using UnityEngine;

public class GUIButton : GUIControl 
{
    public bool SingleTouch = true;
    
	public bool UseDefaultSound = true;
	public AudioClip ButtonSound;
	
	public KeyCode KeyboardButton;
	
	protected override void process()
	{
		Vector3 touch = new Vector3();
		bool was_touch = false;
        if (Input.GetKeyDown (key ())) 
		{
			action();
		}
        // Only a lone touch in its Began phase counts; with SingleTouch false, only the key can
        // trigger action.
        if (SingleTouch && Input.touches.Length == 1 && Input.touches[0].phase == TouchPhase.Began)
		{
			was_touch = true;
            touch = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
		}

		if (was_touch)
		{
			// The ray runs along +z through layer 10 alone, and only a collider on this very
			// object fires.
			Collider2D hit_obj2d = Physics2D.Raycast(touch, new Vector3(0, 0, 1), Mathf.Infinity, (1 << 10)).collider;		
			if (hit_obj2d != null && hit_obj2d.gameObject == gameObject) 
			{
				if (ButtonSound != null)
					GSceneGame.sound.play(ButtonSound);
				else
				if (UseDefaultSound) 
					GSceneGame.sound.play(GSceneGame.sound.ButtonClick);
				
				GSceneGame.cancelTouches();
				action();
			}
		}
	}
	
	protected virtual void action()  {}
	protected virtual KeyCode key () { return KeyboardButton;}
}
