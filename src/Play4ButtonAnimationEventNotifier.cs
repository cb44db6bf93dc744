/*
 * unlockingOver re-enables the intro dialog that DialogIntro.unlockMode4 disabled, and logs it.
 */
using UnityEngine;

public class Play4ButtonAnimationEventNotifier : MonoBehaviour
{
    public void unlockingOver()
    {
        GSceneGame.obj.dialogIntro.enableDialog(true);
        Debug.Log("Unlocking over");
    }
}
