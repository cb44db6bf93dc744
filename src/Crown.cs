/*
 * Collectible that, when consumed, turns on the bird's crown extension.
 */
using UnityEngine;

public class Crown : Bonus
{
    protected override void action(Flappy flappy)
    {
        flappy.wearCrown();
    }
}
