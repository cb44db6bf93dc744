/*
 * Keeps the base booster(), which returns null, so a press only hides the panel and flies.
 */
using UnityEngine;

public class ButtonBoosterLifeformFly : ButtonBooster
{
}
