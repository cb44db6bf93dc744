/*
 * Idle bird shape that turnIntoRealBird replaces with a live Flappy at its position.
 */
using UnityEngine;

public class FlappyMockup : Proto
{
    public Transform Body;

    public override void process()
    {
    }

    public void turnIntoRealBird()
    {
        // The new bird is registered in GSceneGame.obj.flappy, which Bonus and other code use to
        // find the player. Mode4 uses the white prefab.
        GSceneGame.obj.flappy = ((GameObject)Instantiate(
            GSceneGame.activeMode().Level == GSceneGame.DifficultyMode.DifficultyLevel.Mode4 ?
            GSceneGame.obj.FlappyPrefabWhite
            :
            GSceneGame.obj.FlappyPrefab)).GetComponent<Flappy>();
        GSceneGame.obj.flappy.transform.position = Body.position;
        // The bird is parented under ProtoGroup with the other Proto objects.
        GSceneGame.obj.flappy.transform.parent = GSceneGame.obj.ProtoGroup;

        Destroy(gameObject);
    }
}
