using UnityEngine;

public class BerryRaspberry : Berry
{
    public Animation[] Animations;
    public Material[] Materials;
    public GameObject Body;

    /// <summary>
    /// Random start times stop identical berries from animating in sync.
    /// </summary>
    public override void bonusBegin()
    {
        foreach (Animation anim in Animations)
        {
            com.animation.randomizeTimes(anim);
        }

        // Select a random raspberry body using prefabs will be too memory-consuming, due to repeated meshes.
        Body.renderer.material = Materials[Random.Range(0, Materials.Length)];
    }

    protected override void action(Flappy flappy)
    {
        // Each raspberry adds exactly one berry to the count.
        GSceneGame.addBerries(1);
    }
}
