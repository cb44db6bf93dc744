/*
 * Hides the quit dialog on any frame where the configured key goes down.
 */
using UnityEngine;

public class QuitKeyQuit : MonoBehaviour
{
	public KeyCode Key;
	
	private void Update()
	{
		if (Input.GetKeyDown(Key))
		{
			GSceneGame.obj.dialogQuit.hide();
		}
	}
}
