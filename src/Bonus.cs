/*
 * Base class for collectibles in the world. The sealed elementBegin and elementProcess hooks run
 * the bonusBegin and bonusProcess virtuals that subclasses override. elementProcess then pulls the
 * bonus toward the live bird while the bird attracts bonuses. consume runs only once: it plays the
 * sound, applies the subclass action, then spawns the effect and removes the bonus.
 */
using UnityEngine;

public class Bonus : WorldElement
{
    public bool Attractable = true;
    public GameObject ConsumeFx;
    public AudioClip SoundFx;
    private bool Consumed;
    [HideInInspector]
    public Column column; // bonus can be attached (unsafe) to column while moving on it

    public sealed override void elementBegin()
    {
        bonusBegin();
    }

    /// <summary>
    /// The subclass step runs before the attraction move in each frame.
    /// </summary>
    public sealed override void elementProcess()
    {
        bonusProcess();

        Flappy flappy = GSceneGame.obj.flappy;
        if (flappy != null && flappy.alive() && flappy.attractsBonuses())
        {
            // Vector2.Distance ignores z, so the bonus depth plays no part in the attraction
            // range.
            float dist = Vector2.Distance(flappy.Body.transform.position, handle().position);
            // Speed falls linearly to zero at the edge of the radius: with dist 1, radius 4 and
            // strength 8, the speed is 0.75 × 8 = 6 units per second. A negative strength makes
            // MoveTowards push the bonus away.
            if (dist < flappy.BonusAttractionRadius)
                moveTo(GSceneGame.obj.flappy.Body.transform.position,
                    (1 - dist / flappy.BonusAttractionRadius) * flappy.BonusAttractionStrength);
        }
    }

    public virtual void bonusBegin()
    {
    }

    public virtual void bonusProcess()
    {
    }

    public void consume(Flappy flappy)
    {
        // The Consumed flag stops a second trigger contact from applying the action twice.
        if (!Consumed)
        {
            Consumed = true;
            if (SoundFx != null)
                GSceneGame.sound.play(SoundFx);
            action(flappy);
            disappear();
        }
    }

    public void disappear()
    {
        // ConsumeFx only acts as a switch here; the spawned effect object comes from the shared
        // cacheConsumeFx.
        if (ConsumeFx != null)
        {
            WorldElement fx = GSceneGame.obj.cacheConsumeFx.get(true).GetComponent<WorldElement>();
            fx.transform.position = new Vector3(transform.position.x, transform.position.y, GSceneGame.ZOrderFX);
            GSceneGame.world.addElement(fx);
        }
        remove();
    }

    private void moveTo(Vector3 target, float speed)
    {
        // MoveTowards never overshoots the target, and z is kept from handle() so the depth order
        // does not change.
        Vector3 to = Vector3.MoveTowards(transform.position, target, Time.deltaTime * speed);

        handle().position = new Vector3(to.x, to.y, handle().position.z);
    }

    protected virtual void action(Flappy flappy)
    {
    }
}
