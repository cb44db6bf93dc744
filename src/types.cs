/*
 * Flight modes
 */
public enum EFlightMode : int
{
    Default = 0,
    Rebirth,
}

/*
 * Common
 */
public enum GUISwipeDirection : int
{
    Right = 0,
    Up,
    Left,
    Down,

    /// <summary>
    /// Undefined follows the four directions, so Right to Down keep the values 0 to 3.
    /// </summary>
    Undefined
}

/*
 * Game processing
 */
public enum GameState : int
{
    MockupWaitsToStartFlying = 0,               // Menu
    BirdIsFlapping,                             // Flapping
    BirdIsDead,                                 // Death
    Rebirth,                                    // Rebirth
    /// <summary>
    /// Undefined takes the value 4, after the four real states.
    /// </summary>
    Undefined,
}

/*
 * UI alignment
 */
public enum UIAlignHorizontal : int
{
    Left = 0,
    Center,
    Right
}

public enum UIAlignVertical : int
{
    Top = 0,
    Center,
    Bottom
}
