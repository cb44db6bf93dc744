/*
 * Spawns obstacle columns at GenerationPoint while running. Each column's kind depends on a
 * running counter, and generation switches from time to time into short bursts of closely spaced
 * columns called chunks. process() calls generate(), which counts timers down by frame time scaled
 * by Speed and the world's FlightSpeedMul, then calls addNewObstacle(). That method picks a
 * creator, registers the column with GSceneGame.world, fires the generated event and may drop a
 * crown or a berry. generate() and generateChunkElementOffset() share the chunk state, and since
 * reset() clears Running, reset() has to come before run().
 */
using UnityEngine;
using System.Collections.Generic;

public class Obstacles : Proto
{
    // PREFABS
    public Column ColumnPrefab;
    public ColumnFloating ColumnFloatingPrefab;
    public ColumnRotating ColumnRotatingPrefab;
    public ColumnHinge ColumnHingePrefab;
    public ColumnBendy ColumnBendyPrefab;
    public ColumnDigits ColumnDigitsPrefab;
    // WORLD POINTS
    public Transform GenerationPoint;
    // FLOW
    private bool Running = false;
    /// <summary>
    /// Toggled by enableGeneration(); while it is false, process() still adds to TimeTotal but
    /// nothing spawns and the timers stay where they are.
    /// </summary>
    private bool Generating = true;
    /// <summary>
    /// Number of the last spawned column; addNewObstacle() increments it before use, so after
    /// run(from) the first column gets id from + 1. It drives the tier choice, the digit columns
    /// and the crown position.
    /// </summary>
    private int ColumnCounter = 0;
    private float TimeTotal = 0;
    /// <summary>
    /// Countdown to the next regular column; reset() sets it to 0, so the first column appears on
    /// the first generating frame.
    /// </summary>
    private float TimeInterval = 0;
    // SETTINGS
    [HideInInspector] public List<WorldElement> ObstacleList = new List<WorldElement>();
    /// <summary>
    /// In this class it only scales how fast TimeInterval and ChunkTime run down: with Interval
    /// 2.6, Speed 1.75 and FlightSpeedMul 1, a regular column spawns about every 1.49 s.
    /// </summary>
    public float Speed = 1.75f;                        // Scrolling speed of Gen Points
    /// <summary>
    /// Measured in timer units rather than seconds, since the countdown runs at Speed ×
    /// FlightSpeedMul per second; half of it is also the berry's x step back from a column.
    /// </summary>
    public float Interval = 2.6f;                      // Offset between columns generation
    /// <summary>
    /// Vertical band, relative to GenerationPoint, for a column's random y offset and for the
    /// stepped chunk offsets.
    /// </summary>
    public float SplitOffsetYMax = +2.00f;
    public float SplitOffsetYMin = -1.20f;
    /// <summary>
    /// Equal by default, so the drawn gap is a fixed 1.7 unless edited; the special kinds multiply
    /// or widen it.
    /// </summary>
    public float SplitMin = 1.7f;                      // Offset between column split state and presplit one
    public float SplitMax = 1.7f;                      // Offset between column split state and presplit one
    public float ColumnSplitDuration = 1f;             // Duration of a column split in seconds
    public float ColumnSplitDelay = 1f;                // Delay before column split in seconds
    /// <summary>
    /// Number of regular columns between two chunk rolls; with 2, a roll happens on every second
    /// regular column.
    /// </summary>
    public int ChunksAttemptFrequency = 2;             // How often Chunks are trying to generate
    /// <summary>
    /// The roll draws 0..ChunksAttemptProbability and only 0 starts a chunk: with 3 that is 1 in 4.
    /// </summary>
    public int ChunksAttemptProbability = 3;           // Probability of generating a chunk. 100/(probability + 1)
    /// <summary>
    /// Both ends are inclusive because the roll passes ChunkSizeMax + 1 as Random.Range's exclusive
    /// int bound, so chunks have 2 to 4 columns.
    /// </summary>
    public int ChunkSizeMin = 2;                       // Lower limit for a chunk size
    public int ChunkSizeMax = 4;                       // Top limit for a chunk size
    /// <summary>
    /// Counts regular spawns down; while it is 0 or less, generate() runs in chunk mode.
    /// </summary>
    private int CurrentChunkAttempt = 0;               // How many times to check for chunk generation before attemping to generating one 
    private int CurrentChunk = 0;                      // Current Chunk left
    /// <summary>
    /// Set to Interval at each regular spawn, so a chunk's first column waits a full Interval and
    /// the rest wait ChunkInterval each.
    /// </summary>
    private float ChunkTime = 0;                       // Current left time for chunk generation
    /// <summary>
    /// Step between successive chunk columns' y offsets, and the extra gap added to each chunk
    /// column's split.
    /// </summary>
    public float ChunkOffset = 0.5f;                   // Offset between Chunks objects
    public float ChunkInterval = 1f;                   // Interval between Chunks objects inside a chunk
    /// <summary>
    /// A value of 0 makes the next chunk column draw a fresh random offset; generate() sets it to 0
    /// when a chunk is chosen.
    /// </summary>
    private float LastChunkOffset = 0;                 // Last Offset value for chunk splitting
    /// <summary>
    /// Range of the tilt angle passed to tilt() for tilted columns.
    /// </summary>
    public float TiltedColumnAngleMin = -10;
    public float TiltedColumnAngleMax = +10;
    /// <summary>
    /// Passed to startFloating(); half the amplitude also widens the gap and shifts the starting
    /// height.
    /// </summary>
    public float FloatingColumnSpeed = 0.5f;
    public float FloatingColumnAmplitude = 1f;
    /// <summary>
    /// Angle and speed are drawn separately and multiplied into the rate given to startRotating(),
    /// e.g. 10 × 0.1 = 1.
    /// </summary>
    public float RotatingColumnAngleMin = 5f;
    public float RotatingColumnAngleMax = 20;
    public float RotatingColumnSpeedMin = 0.05f;
    public float RotatingColumnSpeedMax = 0.2f;
    /// <summary>
    /// Gap multipliers: rotating and hinge columns get 1.7 × 1.5 = 2.55, bendy ones 1.7 × 1.2 =
    /// 2.04.
    /// </summary>
    public float ColumnRotatingSplitMul = 1.5f;
    public float ColumnBendySplitMul = 1.2f;
    /// <summary>
    /// Counter limits for the tiers: below 10 plain or bendy, 10 to 19 adds tilted, 20 and up draws
    /// from five kinds; multiples of 10 are digit columns in every tier.
    /// </summary>
    public int ColumnThreshold1 = 10;
    public int ColumnThreshold2 = 20;
    /// <summary>
    /// Passed to com.rand.occurs() to choose bendy over plain in the first two tiers.
    /// </summary>
    public int Threshold1ExtraObstacleProbability = 8;
    public int Threshold2ExtraObstacleProbability = 6;
    /// <summary>
    /// Range of the vertical shift above or below the midpoint for the offset berry placements.
    /// </summary>
    public float BerryGenerationOffsetMin = 1f;
    public float BerryGenerationOffsetMax = 2f;
    /// <summary>
    /// Bonus height of the previous column, used for the berry midpoint; it starts at 0 and reset()
    /// does not clear it.
    /// </summary>
    private float LastColumnPositionY = 0;

    public override void begin()
    {
    }

    /// <summary>
    /// Does nothing until run() sets Running; TimeTotal keeps counting even while generation is
    /// disabled.
    /// </summary>
    public override void process()
    {
        if (!Running) return;

        TimeTotal += Time.deltaTime;

        // Generate obstacles
        if (Generating)
        {
            generate();
        }
    }

    /// <summary>
    /// Sets only the counter and the flags; timers and chunk state keep whatever reset() or the
    /// previous run left.
    /// </summary>
    public void run(int from = 0)
    {
        Running = true;
        Generating = true;
        ColumnCounter = from;
    }

    /// <summary>
    /// Stops running and rearms the chunk state; the obstacles are only flagged, so ObstacleList
    /// and countInScene() still include them until World.cleanup() runs.
    /// </summary>
    public void reset()
    {
        Running = false;
        Generating = true;
        ColumnCounter = 0;

        TimeTotal = 0f;
        TimeInterval = 0f;

        // Initialize chunk generation
        CurrentChunk = Random.Range(ChunkSizeMin, ChunkSizeMax + 1);
        CurrentChunkAttempt = ChunksAttemptFrequency;

        GSceneGame.world.clearList(ObstacleList);
    }

    public void enableGeneration(bool doEnable)
    {
        Generating = doEnable;
    }

    /// <summary>
    /// Forwards the call to every column; the foreach casts each entry to Column, which
    /// World.addElement() guarantees for the entries it adds.
    /// </summary>
    public void splitAndHide(float distance, float duration)
    {
        // Move all obstacles
        foreach(Column obstacle in ObstacleList)
        {
            obstacle.splitAndHide(distance, duration);
        }
    }

    /// <summary>
    /// Includes columns flagged for removal until the next World.cleanup().
    /// </summary>
    public int countInScene()
    {
        return ObstacleList.Count;
    }

    /// <summary>
    /// Moves the counter ahead, so later columns get higher ids and can skip tiers, digit columns
    /// or the crown position.
    /// </summary>
    public void advance(int num)
    {
        ColumnCounter += num;
    }

    // INNER METHODS

    private void addNewObstacle(float offsetV = -1)
    {
        // Incremented first, so every test below sees the new column's number; after run(9), for
        // example, the first column is 10 and becomes a digit column.
        ColumnCounter++;
        Column obstacle = null;
        bool isChunkObject = false;

        // A negative offsetV (the default) means a regular column; generate() passes ChunkOffset
        // for chunk columns.
        if (offsetV < 0)
        {
            #region Normal obstacle generation
            // Multiples of 10 are special obstacles
            if (ColumnCounter % 10 == 0)
            {
                // Digit columns
                obstacle = createColumnDigits(ColumnCounter);
            }
            else
            {
                if (ColumnCounter < ColumnThreshold1)
                {
                    // A bit of an extra obstacle time
                    if (com.rand.occurs(Threshold1ExtraObstacleProbability)){
                        // Random.Range with int bounds excludes the upper bound, so the animation
                        // index is 0 or 1 here and 0 to 3 in the top tier.
                        obstacle = createColumnBendy(ColumnCounter, Random.Range(0, 2));
                    }else{
                        obstacle = createColumn(ColumnCounter);
                    }
                }
                else
                {
                    if (ColumnCounter < ColumnThreshold2)
                    {
                        // Some amount of boring simple columns is welcome
                        switch(Random.Range(0, 3))
                        {
                            // The roll is 0..2, so one column in three is tilted and the other two
                            // go to the bendy-or-plain choice.
                            case 0:
                                obstacle = createColumnTilted(ColumnCounter);
                                break;
                            default:
                                // A bit of an extra obstacle time
                                if (com.rand.occurs(Threshold2ExtraObstacleProbability)){
                                    obstacle = createColumnBendy(ColumnCounter, Random.Range(0, 2));
                                }else{
                                    obstacle = createColumn(ColumnCounter);
                                }
                                break;
                        }
                    }
                    else
                    {
                        // Weird and rare obtacles
                        int rand = Random.Range(0, 5);
                        // The roll is 0..4, so each of the five kinds comes up one time in five.
                        switch(rand)
                        {
                            case 0:
                                obstacle = createColumnTilted(ColumnCounter);
                                break;
                            case 1:
                                obstacle = createColumnFloating(ColumnCounter);
                                break;
                            case 2:
                                obstacle = createColumnRotating(ColumnCounter);
                                break;
                            case 3:
                                obstacle = createColumnBendy(ColumnCounter, Random.Range(0, 4));
                                break;
                            case 4:
                                obstacle = createColumnHinge(ColumnCounter);
                                break;
                            default:
                                obstacle = createColumn(ColumnCounter);
                                break;
                        }                            
                    }      
                }
            }
            #endregion
        }
        else
        {
            #region Chunk object
            // Chunk columns are only plain or digit columns, whatever the tier.
            isChunkObject = true;
            if (ColumnCounter % 10 == 0)
            {
                // Digit columns
                obstacle = createColumnDigits(ColumnCounter);
            }
            else
            {
                // Simple obstacle column
                obstacle = createColumn(ColumnCounter);
            }
            // Overwrites the position the creator set with the chunk's stepped offset, which keeps
            // consecutive chunk columns within ChunkOffset of each other vertically when possible.
            obstacle.transform.position = new Vector3(
                GenerationPoint.position.x, 
                GenerationPoint.position.y + generateChunkElementOffset(offsetV), 
                GenerationPoint.position.z);
            // split() is called a second time with the gap widened by ChunkOffset, e.g. 1.7 + 0.5
            // = 2.2.
            obstacle.split(
                ColumnSplitDelay,
                Random.Range(SplitMin, SplitMax) + ChunkOffset, 
                ColumnSplitDuration);
            #endregion
        }
        // addElement() parents the column, files it in ObstacleList and sets its scroll speed
        // before the event is raised.
        GSceneGame.world.addElement(obstacle);
        // Signalize event
        GSceneGame.eventObstacleGenerated(obstacle);

        // Berries
        bool isHeart = false;
        // A hiScore() of 0 gives no crown; otherwise the column one past the record gets it, e.g.
        // record 15 → column 16. isHeart then keeps a raspberry off that spot, but the offset
        // berry placements can still run.
        if (GSceneGame.hiScore() != 0 && ColumnCounter == GSceneGame.hiScore() + 1)
        {
            // Generate a crown on a current Hi Score poing
            GSceneGame.world.generateBonus(GSceneGame.obj.CrownPrefab, obstacle.BonusPosition.position);
            isHeart = true;
        }
        // Column 1 never gets a berry; the chance comes from the active mode's BerryGen
        // percentage.
        if (ColumnCounter > 1 && com.rand.occursPercent(GSceneGame.activeMode().BerryGen))
        {
            // Generate a berry

            if (!isChunkObject)
            {
                // Check if we are not in a chunk

                // Re-calc new berry position for futher wayup
                float newBerryPositionX  = obstacle.BonusPosition.position.x - Interval / 2f;
                // Midpoint between the previous and current bonus heights: previous 1.0 and
                // current 3.0 give 2.0, with x placed Interval / 2 back from the column.
                float newBerryPositionY = LastColumnPositionY + (obstacle.BonusPosition.position.y - LastColumnPositionY) /2f;

                // Four equally likely placements: on the column, at the midpoint, above it or
                // below it.
                switch(Random.Range(0, 4))
                {
                    case 0:                                                          //                     v // ..... // v
                        if (!isHeart)
                        {
                            GSceneGame.world.generateBonus(GSceneGame.obj.BerryRaspberryPrefab,
                                new Vector3(
                                    obstacle.BonusPosition.position.x, 
                                    obstacle.BonusPosition.position.y, 
                                    obstacle.BonusPosition.position.z));   
                        }
                        break;
                    case 1:                                                          //     v // v // v
                        GSceneGame.world.generateBonus(GSceneGame.obj.BerryRaspberryPrefab, 
                            new Vector3(
                                newBerryPositionX , 
                                newBerryPositionY, 
                                obstacle.BonusPosition.position.z));
                        break;
                    case 2:                                                          //                 v // .....//  v
                        // The berry is shifted up by BerryGenerationOffsetMin..Max (1 to 2 by
                        // default) from the midpoint; case 3 mirrors it downward.
                        GSceneGame.world.generateBonus(GSceneGame.obj.BerryRaspberryPrefab, 
                            new Vector3(
                                newBerryPositionX , 
                                newBerryPositionY + Random.Range(BerryGenerationOffsetMin, BerryGenerationOffsetMax),
                                obstacle.BonusPosition.position.z));
                        break;
                    case 3:
                        //                                   //  v // ...... //      v
                        GSceneGame.world.generateBonus(GSceneGame.obj.BerryRaspberryPrefab, 
                            new Vector3(
                                newBerryPositionX,
                                newBerryPositionY - Random.Range(BerryGenerationOffsetMin, BerryGenerationOffsetMax),
                                obstacle.BonusPosition.position.z));
                        break;
                }
            }
            else
            {
                // We are in middle of a chunk

                // Create a bery accroding to a chunk object
                if (!isHeart)
                {
                    // Inside a chunk only the on-column placement is used, and only when no crown
                    // is there.
                    GSceneGame.world.generateBonus(GSceneGame.obj.BerryRaspberryPrefab,
                        new Vector3(
                           obstacle.BonusPosition.position.x, 
                           obstacle.BonusPosition.position.y, 
                           obstacle.BonusPosition.position.z));  
                }   
            }
        }
        // Stored for the next column's midpoint, chunk columns included.
        LastColumnPositionY = obstacle.BonusPosition.position.y;
    }

    /// <summary>
    /// Runs in one of two modes chosen by CurrentChunkAttempt: regular spacing while it is
    /// positive, chunk mode once it reaches 0. With the defaults, two regular columns are followed
    /// by a 1-in-4 roll, and on success by 2 to 4 chunk columns before regular spacing resumes.
    /// </summary>
    private void generate()
    {
        // Difficulty generation highest point
        if (CurrentChunkAttempt <= 0)
        {
            if (CurrentChunk > 0)
            {
                // Generate a bunch of obstacles close to each other
                // Floow up time counter
                ChunkTime -= Time.deltaTime * Speed * GSceneGame.world.FlightSpeedMul;
                if (ChunkTime <= 0f)
                {
                    // Assigned rather than added to, so time left over from a long frame is
                    // dropped; the regular timer does the same.
                    ChunkTime = ChunkInterval;

                    addNewObstacle(ChunkOffset);
                    CurrentChunk--;
                }
            }
            else
            {
                // Each amount of regular generations obstacles have a bit of
                // random chance to produce a series of obstacles
                // Re-calculate chunk vars and continue generating
                CurrentChunk = Random.Range(ChunkSizeMin, ChunkSizeMax + 1);
                // Chunk finished: the next chunk's size is drawn now and regular mode resumes on
                // the next frame. TimeInterval still holds Interval from the last regular spawn,
                // so the next regular column waits a full Interval.
                CurrentChunkAttempt = ChunksAttemptFrequency;
            }
        }
        else
        {
            // Floow up time counter
            TimeInterval -= Time.deltaTime * Speed * GSceneGame.world.FlightSpeedMul;
            if (TimeInterval <= 0f)
            {
                TimeInterval = Interval;
                // Primes ChunkTime, so a chunk chosen after this spawn waits a full Interval for
                // its first column.
                ChunkTime = Interval;

                addNewObstacle();
                CurrentChunkAttempt--;

                if (CurrentChunkAttempt <= 0)
                {
                    // Re-calculate Chunk generation frequency
                    // Pause before chunking
                    if (Random.Range(0, ChunksAttemptProbability + 1) != 0)
                    {
                        // Any nonzero roll postpones chunks for another ChunksAttemptFrequency
                        // regular columns.
                        CurrentChunkAttempt = ChunksAttemptFrequency;
                    }
                    else
                    {
                        // On a roll of 0, CurrentChunkAttempt stays at 0 and switches generate()
                        // into chunk mode; the cleared LastChunkOffset gives the first chunk
                        // column a fresh random height.
                        LastChunkOffset = 0;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The first column of a chunk gets a random offset within the band; each later one steps
    /// ChunkOffset up or down at random and reverses the step when it would leave the band. E.g.
    /// last 1.8 with step +0.5 gives 2.3, above 2.0, so 1.3 is used.
    /// </summary>
    private float generateChunkElementOffset(float offset)
    {
        // Positive - up / Negative - down
        float val = 0f;
        if(LastChunkOffset == 0)
        {
            // If this draw is exactly 0, the next call also draws fresh.
            val = Random.Range(SplitOffsetYMin, SplitOffsetYMax);
        }
        else
        {
            // Random factor
            float randsign = Random.Range(0, 2) > 0 ? ChunkOffset : -ChunkOffset;
            float middlePositon = LastChunkOffset + randsign;
            // The reversed step is not rechecked; it stays inside the band as long as the band is
            // at least twice ChunkOffset wide (3.2 against 1.0 by default).
            if (middlePositon < SplitOffsetYMin || middlePositon > SplitOffsetYMax)
            {
                // Change value to opposite
                middlePositon = LastChunkOffset - randsign;
            }
            val = middlePositon;
        }
        LastChunkOffset = val;

        return val;
    }

    // CREATION

    private Column createColumn(int id)
    {
        // Every creator follows the same order: take an instance from its GSceneGame.obj cache,
        // set the id, start the split, then place it at GenerationPoint with a random y in the
        // SplitOffsetY band.
        Column column = GSceneGame.obj.cacheObstacleColumn.get().GetComponent<Column>();
        column.setID(id);
        column.split(ColumnSplitDelay, Random.Range(SplitMin, SplitMax), ColumnSplitDuration);
        column.transform.position = new Vector3(
            GenerationPoint.position.x, 
            GenerationPoint.position.y + Random.Range(SplitOffsetYMin, SplitOffsetYMax), 
            GenerationPoint.position.z);
        return column;
    }

    private ColumnDigits createColumnDigits(int id)
    {
        ColumnDigits column = GSceneGame.obj.cacheObstacleColumnDigits.get().GetComponent<ColumnDigits>();
        column.setID(id);
        // The digit column displays its own counter, e.g. 30.
        column.setNumber(id);
        column.split(ColumnSplitDelay, Random.Range(SplitMin, SplitMax), ColumnSplitDuration);
        column.transform.position = new Vector3(
            GenerationPoint.position.x, 
            GenerationPoint.position.y + Random.Range(SplitOffsetYMin, SplitOffsetYMax), 
            GenerationPoint.position.z);
        return column;
    }

    private Column createColumnTilted(int id)
    {
        Column column = GSceneGame.obj.cacheObstacleColumn.get().GetComponent<Column>();
        column.setID(id);
        column.split(ColumnSplitDelay, Random.Range(SplitMin, SplitMax), ColumnSplitDuration);
        // The tilt angle is drawn anew for each column between TiltedColumnAngleMin and
        // TiltedColumnAngleMax.
        column.tilt(Random.Range (TiltedColumnAngleMin, TiltedColumnAngleMax));
        column.transform.position = new Vector3(
            GenerationPoint.position.x, 
            GenerationPoint.position.y + Random.Range(SplitOffsetYMin, SplitOffsetYMax), 
            GenerationPoint.position.z);

        return column;
    }

    private ColumnFloating createColumnFloating(int id)
    {
        ColumnFloating column = GSceneGame.obj.cacheObstacleColumnFloating.get().GetComponent<ColumnFloating>();
        column.setID(id);

        // Random start direction
        int rand_dir = Random.Range(1, 3);
        // rand_dir is 1 or 2; the split starts with no delay, and the gap grows by half the
        // amplitude, 1.7 + 0.5 = 2.2 by default.
        column.split(0f, Random.Range(SplitMin + FloatingColumnAmplitude/2, SplitMax + FloatingColumnAmplitude/2), ColumnSplitDuration);
        column.startFloating(FloatingColumnAmplitude, FloatingColumnSpeed, rand_dir);
        // The starting height is shifted half an amplitude down for direction 1 and up for
        // direction 2.
        column.transform.position = new Vector3(
            GenerationPoint.position.x, 
            GenerationPoint.position.y + Random.Range(SplitOffsetYMin, SplitOffsetYMax)
                                       + (rand_dir == 1 ? -(FloatingColumnAmplitude/2) : FloatingColumnAmplitude/2),
            GenerationPoint.position.z);

        return column;
    }

    private ColumnRotating createColumnRotating(int id)
    {
        // The direction is 1 or 2, and the rate passed on is angle × speed.
        float targetAngle = Random.Range(RotatingColumnAngleMin,  RotatingColumnAngleMax);
        float targetSpeed = Random.Range(RotatingColumnSpeedMin, RotatingColumnSpeedMax);
        int   targetDir   = Random.Range(1, 3);

        ColumnRotating column = GSceneGame.obj.cacheObstacleColumnRotating.get().GetComponent<ColumnRotating>();
        column.setID(id);

        column.split(ColumnSplitDelay,Random.Range(SplitMin * ColumnRotatingSplitMul, SplitMax * ColumnRotatingSplitMul), ColumnSplitDuration);
        column.startRotating(targetAngle, targetAngle * targetSpeed, targetDir);
        column.transform.position = new Vector3(
            GenerationPoint.position.x, 
            GenerationPoint.position.y + Random.Range(SplitOffsetYMin, SplitOffsetYMax), 
            GenerationPoint.position.z);

        return column;
    }

    private ColumnBendy createColumnBendy(int id, int animIndex = -1)
    {
        ColumnBendy column = GSceneGame.obj.cacheObstacleColumnBendy.get().GetComponent<ColumnBendy>();
        column.setID(id);

        // Plays the animation index chosen by addNewObstacle(): 0..1 in the lower tiers, 0..3 in
        // the top tier.
        column.play(animIndex);

        column.split(ColumnSplitDelay, Random.Range(SplitMin * ColumnBendySplitMul, SplitMax * ColumnBendySplitMul), ColumnSplitDuration);
        // Unlike the other kinds, it is placed at GenerationPoint's exact height with no random
        // offset.
        column.transform.position = new Vector3(
            GenerationPoint.position.x, 
            GenerationPoint.position.y, 
            GenerationPoint.position.z);

        return column;
    }

    /// <summary>
    /// Built like the rotating column, ColumnRotatingSplitMul gap included, but taken from the
    /// hinge cache.
    /// </summary>
    private ColumnHinge createColumnHinge(int id)
    {
        float targetAngle = Random.Range(RotatingColumnAngleMin,  RotatingColumnAngleMax);
        float targetSpeed = Random.Range(RotatingColumnSpeedMin, RotatingColumnSpeedMax);
        int   targetDir   = Random.Range(1, 3);

        ColumnHinge column = GSceneGame.obj.cacheObstacleColumnHinge.get().GetComponent<ColumnHinge>();
        column.setID(id);

        column.split(ColumnSplitDelay,Random.Range(SplitMin * ColumnRotatingSplitMul, SplitMax * ColumnRotatingSplitMul), ColumnSplitDuration);
        column.startRotating(targetAngle, targetAngle * targetSpeed, targetDir);
        column.transform.position = new Vector3(
            GenerationPoint.position.x, 
            GenerationPoint.position.y + Random.Range(SplitOffsetYMin, SplitOffsetYMax), 
            GenerationPoint.position.z);

        return column;
    }
}
