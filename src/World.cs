/*
 * Holds every scrolling WorldElement in ElementsAll and, per kind, in the lists given to
 * registerList(): Obstacles' ObstacleList, Lifeforms' LifeformList and BonusesList. Each process()
 * moves every element left and flags those past WorldBounds. cleanup() then drops flagged elements
 * from all lists and either returns them to their cache or destroys them. remove() only sets a
 * flag, so lists can be iterated while elements are being removed. FlightSpeedMul, eased by the
 * speed-up and slow-down coroutines, scales both this scrolling and Obstacles' spawn timers.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

public class World : Proto
{
    // GENERAL
    private List<WorldElement> ElementsAll = new List<WorldElement>();
    /// <summary>
    /// Scratch list filled and cleared within each cleanup() call.
    /// </summary>
    private List<WorldElement> ElementsRemove = new List<WorldElement>();
    /// <summary>
    /// Every list here loses flagged elements in cleanup(), in addition to ElementsAll.
    /// </summary>
    private List<List<WorldElement>> Lists = new List<List<WorldElement>>();

    /// <summary>
    /// Default keeps the element's own ScrollingSpeed; the other groups replace it in addElement(),
    /// with Static giving 0.
    /// </summary>
    public enum SpeedGroup : int
    {
        Default = 0,
        Static,
        Obstacles,
        Lifeforms
    }
    /// <summary>
    /// Only min.x is read: elements whose right edge passes it get flagged.
    /// </summary>
    public Bounds WorldBounds;
    /// <summary>
    /// Copied into an element's ScrollingSpeed when it is added, so a later change leaves elements
    /// already in the world at their old speed.
    /// </summary>
    public float SpeedObstacles = 0;
    public float SpeedLifeforms = 0;

    // OBSTACLES
    public Obstacles obstacles;
    
    // LIFEFORMS
    public Lifeforms lifeforms;

    // BONUSES
    private List<WorldElement> BonusesList = new List<WorldElement>();

    // GROUPS
    public Transform GroupGeneral;
    public Transform GroupObstacles;
    public Transform GroupBonuses;
    public Transform GroupLifeforms;

    // REBIRTH MODE
    public float FlightSpeedMul = 1;
    /// <summary>
    /// Parameters shared by both coroutines; gradualMove() stops the coroutines before overwriting
    /// them.
    /// </summary>
    private float MoveCoroutineDuration = 1f;
    private float MoveCoroutineSpeed = 1f;
    private com.interpolation.type MoveCoroutineInterpolation = com.interpolation.cubicIO;

    /// <summary>
    /// obstacles and lifeforms must be assigned before this runs; registering their lists here lets
    /// cleanup() take flagged elements out of them.
    /// </summary>
    public override void begin()
    {
        // Reserve some place
        // In order to avoid a whole list copying during resize
        ElementsAll.Capacity = 512;

        // Register default lists
        registerList(obstacles.ObstacleList);
        registerList(lifeforms.LifeformList);
        registerList(BonusesList);
    }

    public override void process()
    {
        // Flagging in move() and freeing in cleanup() happen in the same call, so an element that
        // leaves the world is gone by the end of that frame.
        generate();
        move();
        cleanup();
    }

    public void addElement(WorldElement element)
    {
        // Parents the element under its group transform.
        element.transform.parent = getElementGroup(element);

        ElementsAll.Add(element);

        // Only the first matching kind is used, Column first; elements of other kinds live only in
        // ElementsAll.
        if (element is Column)
        {
            obstacles.ObstacleList.Add(element);
        }
        else if (element is Lifeform)
        {
            lifeforms.LifeformList.Add(element);
        }
        else if (element is Bonus) 
        {
            BonusesList.Add(element);
        }
        if (element.SpeedGroup != SpeedGroup.Default)
        {
            element.ScrollingSpeed = getGroupScrollingSpeed(element.SpeedGroup);
        }
    }

    public void clear()
    {
        // Just remove all
        clearList(ElementsAll);
    }

    /// <summary>
    /// Only flags each element; they leave every registered list, including the one passed, during
    /// the next cleanup().
    /// </summary>
    public void clearList(List<WorldElement> list)
    {
        foreach(WorldElement elem in list)
        {
            elem.remove();
        }
    }

    // INNER METHODS

    private void generate()
    {
    }

    private void move()
    {
        // Below an element's StaticSpeedMulThreshold the flight multiplier is ignored and
        // StaticSpeed is used. With threshold 0.5 and FlightSpeedMul 0.2, the element moves
        // StaticSpeed × deltaTime; at 1 it moves ScrollingSpeed × deltaTime.
        foreach(WorldElement elem in ElementsAll) 
        {
            float shift = 0f;
            if (FlightSpeedMul < elem.StaticSpeedMulThreshold)
                shift = Time.deltaTime * elem.StaticSpeed;
            else
                shift = Time.deltaTime * elem.ScrollingSpeed * FlightSpeedMul;
            
            // Moves handle(), which can be a transform other than the element's own.
            elem.handle().position = new Vector3(
                elem.handle().position.x - shift,
                elem.handle().position.y,
                elem.handle().position.z);

            // IsOutOfTheWorld
            if (elementIsOutOfTheWorld(elem)) 
            {
                // Only flagged; the element stays in ElementsAll until cleanup() later in this
                // frame.
                elem.remove();
            }
        }
    }

    private void cleanup()
    {
        // First check which elements are to be removed
        foreach(WorldElement elem in ElementsAll) {
            // Collected first, because removing from ElementsAll inside its own foreach would
            // throw.
            if(elem.removed())
            {
                ElementsRemove.Add(elem);
            }
        }

        foreach(WorldElement elem in ElementsRemove)
        {
            ElementsAll.Remove(elem);
            // Also takes the element out of the per-kind lists, so those lists never keep an
            // element that has been freed.
            foreach(List<WorldElement> list in Lists)
            {
                list.Remove(elem);
            }

            // Free elem memory
            elem.free();

            // free() runs first in either case; cached() decides between returning the element and
            // destroying its GameObject.
            if (elem.cached())
            {
                elem.putAway();
            }
            else
            {
                Destroy(elem.gameObject);
            }
        }

        // Clear the list of elements that have been removed
        ElementsRemove.Clear();
    }

    private bool elementIsOutOfTheWorld(WorldElement e)
    {
        // The right edge is x + extents.x from the element's own bounds field; x -5.5 with extents
        // 0.5 against min.x -5 gives -5.0, which is not less, so the element stays.
        return e.handle().position.x + e.bounds.extents.x < WorldBounds.min.x;
    }

    /// <summary>
    /// Kinds outside the three groups fall back to GroupGeneral.
    /// </summary>
    private Transform getElementGroup(WorldElement element)
    {
        if (element is Column)
        {
            return GroupObstacles;
        }
        if (element is Bonus)
        {
            return GroupBonuses;
        }
        if (element is Lifeform)
        {
            return GroupLifeforms;
        }
        return GroupGeneral;
    }

    private void registerList(List<WorldElement> list)
    {
        Lists.Add(list);
        // Reserve some space on creation
        list.Capacity = 256;
    }

    /// <summary>
    /// Reads the speeds through GSceneGame.world rather than this instance's own fields; Static and
    /// any unlisted group give 0.
    /// </summary>
    private float getGroupScrollingSpeed(SpeedGroup group)
    {
        switch(group)
        {
        case SpeedGroup.Static:
            return 0f;
        case SpeedGroup.Obstacles:
            return GSceneGame.world.SpeedObstacles;
        case SpeedGroup.Lifeforms:
            return GSceneGame.world.SpeedLifeforms;
        }
        return 0f;
    }

    // WORLD SPEED UP
    public void gradualSpeedUp(float duration, float speed, com.interpolation.type interpolation)
    {
        // gradualMove() first stops both coroutines, so starting one cancels the other; starting
        // them by name lets StopCoroutine(string) end them.
        gradualMove(duration, speed, interpolation);
        StartCoroutine("gradualSpeedUpCoroutine");
    }

    public void gradualSlowDown(float duration, float speed, com.interpolation.type interpolation)
    {
        gradualMove(duration, speed, interpolation);
        StartCoroutine("gradualSlowDownCoroutine");
    }

    public void stopGradualMove()
    {
        StopCoroutine("gradualSpeedUpCoroutine");
        StopCoroutine("gradualSlowDownCoroutine");
    }

    private void gradualMove(float duration, float speed, com.interpolation.type interpolation)
    {
        stopGradualMove();
        MoveCoroutineDuration = duration;
        MoveCoroutineSpeed = speed;
        MoveCoroutineInterpolation = interpolation;
    }

    private IEnumerator gradualSpeedUpCoroutine()
    {
        // FlightSpeedMul is taken from the interpolation with start 0 and change
        // MoveCoroutineSpeed at the elapsed time; clamping timeLeft at 0 makes the last step use
        // elapsed equal to the duration.
        float timeLeft = MoveCoroutineDuration;
        while (timeLeft > 0f)
        {
            timeLeft -= Time.deltaTime;
            if (timeLeft < 0f) timeLeft = 0f;

            FlightSpeedMul = MoveCoroutineInterpolation(MoveCoroutineDuration - timeLeft, 0, MoveCoroutineSpeed, MoveCoroutineDuration);
            // Waits one frame between steps.
            yield return 0;
        }
    }

    private IEnumerator gradualSlowDownCoroutine()
    {
        float timeLeft = MoveCoroutineDuration;
        while (timeLeft > 0f)
        {
            timeLeft -= Time.deltaTime;
            if (timeLeft < 0f) timeLeft = 0f;

            // Mirror of the speed-up: the same curve is subtracted from MoveCoroutineSpeed.
            FlightSpeedMul = MoveCoroutineSpeed - MoveCoroutineInterpolation(MoveCoroutineDuration - timeLeft, 0, MoveCoroutineSpeed, MoveCoroutineDuration);
            yield return 0;
        }
    }

    /// <summary>
    /// Only starts each bonus's disappear; removeBonuses() is what flags them for cleanup().
    /// </summary>
    public void disappearBonuses()
    {
        // Disappear a little before removal
        foreach(WorldElement e in BonusesList)
        {
            (e as Bonus).disappear();
        }
    }

    public void removeBonuses()
    {
        // Just remove all
        clearList(BonusesList);
    }

    // GENERATION
    public void generateBonus(Bonus bonusPrefab, Vector3 position)
    {
        // Create Bonus
        Bonus bonus = ((GameObject)Instantiate(bonusPrefab.gameObject)).GetComponent<Bonus>();
        // Each bonus is a new instance of the prefab; addElement() files it in BonusesList and
        // under GroupBonuses.
        bonus.transform.position = position;

        GSceneGame.world.addElement(bonus);
    }
}
