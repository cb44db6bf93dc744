/*
 * Holds scene references to the pause button and the booster panel for other code.
 */
using UnityEngine;

public class HUD : MonoBehaviour 
{
    public ButtonPause buttonPause;
    public BoosterPanel boosterPanel;
}
