/*
 * Toggles sound on press, updates the on and off state objects, and saves the settings.
 */
using UnityEngine;

public class ButtonSound : GUIButton {
    public GameObject StateOn;
    public GameObject StateOff;

    protected override void action() {
		GSceneGame.sound.enable(!GSceneGame.sound.isEnabled());
		updateState();

		App.saveSettings();
	}

	/// <summary>
	/// Call this after the sound state changes elsewhere, so that StateOn and StateOff match
	/// isEnabled.
	/// </summary>
	public void updateState() {
		StateOn.SetActive(GSceneGame.sound.isEnabled());
		StateOff.SetActive(!GSceneGame.sound.isEnabled());
	}
}
