/*
 * Bonus whose consume action adds nothing beyond the base pickup.
 */
using UnityEngine;

public class Berry : Bonus
{
    protected override void action(Flappy flappy)
    {
    }
}
