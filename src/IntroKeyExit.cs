/*
 * Quits the application when the configured key goes down, but not while the common shop dialog is
 * active.
 */
using UnityEngine;

public class IntroKeyExit : MonoBehaviour
{
	public KeyCode Key;
	
	private void Update()
	{
		if (Input.GetKeyDown(Key))
		{
			if (!GSceneGame.obj.dialogShopCommon.gameObject.activeSelf)
			{
				Application.Quit();
				Debug.Log("Application.Quit() requested");
			}
		}
	}
}
