using UnityEngine;

/// <summary>
/// Shows its children (the ads) one at a time; reset goes back to the first of them.
/// </summary>
public class Rotator : MonoBehaviour
{
    public void reset()
    {
        com.hierarchy.activateChildExclusive(transform, 0);
    }
}
