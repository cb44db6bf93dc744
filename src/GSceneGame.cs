/*
 * Drives one game session as a singleton. Awake publishes the instance and the shared GObjects,
 * sound and World as statics, and Start loads settings, prepares the pools, boosters and Play
 * Games events, then shows the intro. Each frame, Update reads a single tap, ticks the FPS counter
 * and advances a state machine from the waiting mockup, through flight and death, to the outro
 * dialog or a rebirth. Score, berries, flies, pause and state live in static fields behind static
 * accessors, so other classes use them without a reference; resetScene clears the per-game ones.
 */
using UnityEngine;
using System.Collections;
using static com;
using Hierarchy = com.hierarchy;
using Interpolation = com.interpolation;
using System.Collections.Generic;
using Prime31;

public class GSceneGame : MonoBehaviour
{
    #region Session parameters
    public static GSceneGame inst;

    [Header( "Debug" )]
    public bool DebugDisplay = false;


    /// <summary>
    /// One difficulty's tuning. applyMode copies the obstacle fields into the obstacle generator,
    /// HiScore is written back at game end, and Play submits it under LeaderboardID.
    /// </summary>
    [System.Serializable]
    public class DifficultyMode
    {
        public enum DifficultyLevel
        {
            Easy,
            Normal,
            Hard,
            Mode4
        }

        public DifficultyLevel Level;

        public int HiScore;
        public string LeaderboardID;

        public float SplitOffsetYMin;
        public float SplitOffsetYMax;
        public float ObstacleSplitMin;
        public float ObstacleSplitMax;
        public float ObstacleSpeed;
        public float ObstacleInterval;
        public float TiltedColumnAngleMin;
        public float TiltedColumnAngleMax;

        public int BerryGen;
        public int FlyGen;
        public int SpeedBugGen;
        public int MagnetBugGen;
        public int ShieldBugGen;
        public int SurpriseBugGen;
    }

    /// <summary>
    /// Points at one of the four modes below rather than at a copy, so writing ActiveMode.HiScore
    /// updates that mode's stored record.
    /// </summary>
    private DifficultyMode ActiveMode = new DifficultyMode();
    public DifficultyMode ModeEasy;
    public DifficultyMode ModeNormal;
    public DifficultyMode ModeHard;
    public DifficultyMode Mode4;
    #endregion


    #region Adjustable constants
    public float StunDuration = 0.2f;
    public float GameOverPause = 2.0f;
    public float DeathSlowdownDuration = 2.0f;
    public float RebirthSpeedupDuration = 2.0f;
    #endregion



    #region Gameplay parameters
    public static World world;
    public static GObjects obj;
    public static ASound sound;
    [HideInInspector]
    public ASound SoundObject;


    #endregion

    /// <summary>
    /// Counts down from timeInterval; it starts at 0, so the first frame closes an interval at once
    /// and reports FrameRate 1.
    /// </summary>
    private float timerTime;
    private float timeInterval = 1.0f;
    private int timeFramesCount = 0;
    private float FrameRate = 0;

    private bool TappedOnce = false;
    private bool TappedFlap = false;
    private bool TappedBoosters = false;

    /// <summary>
    /// Runs before any Start, so the statics set here are ready for other components' Start and
    /// Update calls.
    /// </summary>
    void Awake()
    {
        inst = this;
        obj = GetComponent<GObjects>();
        sound = SoundObject;
        world = obj.WorldObject;

        //fix rand engine
        rand.reseed();        
    }

    void Start()
    {
        Dbg.log( "Device ID: " + SystemInfo.deviceUniqueIdentifier );
        Application.targetFrameRate = 60;
        Shader.WarmupAllShaders();
        App.initializePaths();
        App.loadAndMigrateSettings();
        // Normal is the default until a mode is picked; settings are loaded first and the pools
        // are initialized before activateIntro resets the scene.
        ActiveMode = ModeNormal;
        setInitialStates();
        initializeAds();
        initializeCacheGroups();        
        boosters.initialize();
        Play.initialize();
        activateIntro();
        App.AppRun++;
        App.saveSettings();
    }

    void Update()
    {
        // Input comes first so that processState sees this frame's tap; processInput clears the
        // flags on every frame, so a tap counts for one frame only.
        processInput();
        processFPSTimer();
        processState();

        if ( !Paused )
        {
            // Boosters are not advanced while the game is paused.
            boosters.update();
        }
    }

    void OnGUI()
    {
        if ( DebugDisplay )
        {
            GUILayout.BeginArea( new Rect( 10, 110, 100, 26 ) );
            GUILayout.Box( "FPS: " + FrameRate );
            GUILayout.EndArea();

            GUILayout.BeginArea( new Rect( 10, 150, 100, 52 ) );
            GUILayout.Box( "score: " + Score + "\nhiscore: " + ActiveMode.HiScore );
            GUILayout.EndArea();
        }
    }

    public void setInitialStates()
    {
        Camera.main.animation.enabled = true;
        obj.Trees.gameObject.SetActive( true );
        obj.buttonSound.updateState();
    }

    /// <summary>
    /// Undoes one game: it unpauses, cancels a pending game-over dialog and any gradual speed
    /// change, restores normal time and flight speed, and zeroes the score, hi-score flag and
    /// rebirth count. FlightNumber and the berry and fly totals are left alone. The cloud and city
    /// generators are restarted right away, so the background keeps moving behind the dialogs.
    /// </summary>
    private static void resetScene()
    {
        pause( false, false );
        stopCoroutines();
        world.FlightSpeedMul = 1.0f;
        Time.timeScale = 1.0f;
        
        HiScoreSet = false;
        RebirthNumber = 0;

        setScore( 0 );
        obj.dialogHUD.counter.reset();

        Hierarchy.deleteChildren( obj.ProtoGroup );
        world.lifeforms.reset();
        world.obstacles.reset();
        world.clear();

        obj.Clouds.reset();
        obj.Clouds.run();
        obj.Cities.reset();
        obj.Cities.run();
    }


    // Timer execution

    void timerAction()
    {
        // Example: 58 frames in a 1.0 second interval give FrameRate 58.
        FrameRate = timeFramesCount / timeInterval;
    }
    
    void processFPSTimer()
    {
        timerTime -= Time.deltaTime;
        timeFramesCount++;

        if ( timerTime <= 0f )
        {
            timerAction();
            timerTime = timeInterval;
            timeFramesCount = 0;
        }
    }

    /// <summary>
    /// Index 0 selects the first material; any other value advances by one and wraps. With three
    /// materials and ActiveBackground 2, the next call gives 3, which exceeds Length - 1 = 2, so it
    /// returns to 0.
    /// </summary>
    private static void activateBackground( int index )
    {

        if ( index == 0 )
        {
            obj.Background.renderer.material = obj.BackgroundMaterials[0];
            ActiveBackground = 0;
        }
        else
        {
            ActiveBackground++;
            if ( ActiveBackground > obj.BackgroundMaterials.Length - 1 )
            {
                ActiveBackground = 0;
            }
            obj.Background.renderer.material = obj.BackgroundMaterials[ActiveBackground];
        }
    }

    private static void initializeCacheGroups()
    {
        obj.cacheObstacleColumn.initialize();
        obj.cacheObstacleColumnBendy.initialize();
        obj.cacheObstacleColumnDigits.initialize();
        obj.cacheObstacleColumnFloating.initialize();
        obj.cacheObstacleColumnHinge.initialize();
        obj.cacheObstacleColumnRotating.initialize();
        obj.cacheCities.initialize();
        obj.cacheClouds[0].initialize();
        obj.cacheClouds[1].initialize();
        obj.cacheClouds[2].initialize();
        obj.cacheClouds[3].initialize();
        obj.cacheConsumeFx.initialize();
    }


    //============================
    // Populat variables setters/accessors
    //============================

    public static int flightNumber()
    {
        return FlightNumber;
    }

    public static void setFlightNumber( int number )
    {
        FlightNumber = number;
    }

    /// <summary>
    /// HiScoreSet becomes true the first time the score rises above the mode's stored record and
    /// then stays true until resetScene. Example: with a record of 10, the score going from 10 to
    /// 11 sets it. The record itself is only overwritten in activateOutro.
    /// </summary>
    public static void addScore( int val )
    {
        setScore( Score + val );

        if( !HiScoreSet && Score > inst.ActiveMode.HiScore )
        {
            HiScoreSet = true;
        }

        obj.dialogHUD.counter.rollTo( Score );
    }

    public static void setScore( int val )
    {
        Score = val;
    }

    public static int hiScore()
    {
        return inst.ActiveMode.HiScore;
    }

    public static bool hiScoreSet()
    {
        return HiScoreSet;
    }

    public static int score()
    {
        return Score;
    }

    public static int scorePrev()
    {
        return ScorePrev;
    }

    public static int berriesAmount()
    {
        return BerriesAmount;
    }

    public static void addBerries( int amount )
    {
        setBerries( BerriesAmount + amount );
    }

    /// <summary>
    /// Every change refreshes both the HUD and the shop and flashes the shop's counter, including a
    /// change through addBerries.
    /// </summary>
    public static void setBerries( int amount )
    {
        BerriesAmount = amount;
        obj.dialogHUD.updateUI();
        obj.dialogShopCommon.updateUI();
        obj.dialogShopCommon.flashBerriesCount();
    }

    public static int fliesAmount()
    {
        return FliesAmount;
    }

    public static void addFlies( int amount )
    {
        setFlies( FliesAmount + amount );
    }

    public static void setFlies( int amount )
    {
        FliesAmount = amount;
        obj.dialogHUD.updateUI();
        obj.dialogShopFlies.updateUI();
    }

    /// <summary>
    /// Pushes the mode's obstacle tuning into the generator. ObstacleSpeed goes both to the
    /// obstacles and to world.SpeedObstacles.
    /// </summary>
    public static void applyMode( DifficultyMode mode )
    {
        inst.ActiveMode = mode;
        world.obstacles.SplitOffsetYMin = inst.ActiveMode.SplitOffsetYMin;
        world.obstacles.SplitOffsetYMax = inst.ActiveMode.SplitOffsetYMax;
        world.obstacles.SplitMin = inst.ActiveMode.ObstacleSplitMin;
        world.obstacles.SplitMax = inst.ActiveMode.ObstacleSplitMax;
        world.obstacles.Speed = inst.ActiveMode.ObstacleSpeed;
        world.obstacles.Interval = inst.ActiveMode.ObstacleInterval;
        world.obstacles.TiltedColumnAngleMin = inst.ActiveMode.TiltedColumnAngleMin;
        world.obstacles.TiltedColumnAngleMax = inst.ActiveMode.TiltedColumnAngleMax;
        world.SpeedObstacles = inst.ActiveMode.ObstacleSpeed;
    }

    public static DifficultyMode activeMode()
    {
        return inst.ActiveMode;
    }

    // Input management

    private static void processInput()
    {
        cancelTouches();

        if ( Input.touches.Length == 1 )
        {
            Touch fingerOne = Input.touches[0];

            if ( fingerOne.phase == TouchPhase.Began )
            {
                inst.TappedOnce = true;

                if ( fingerOne.position.x > Screen.width / 3 )
                {
                    inst.TappedFlap = true;
                }
                else
                {
                    inst.TappedBoosters = true;
                }                
            }
        }
    }

    public static bool tappedOnce()
    {
        return inst.TappedOnce;
    }

    public static bool tappedFlap()
    {
        return inst.TappedFlap;
    }

    public static bool tappedBoosters()
    {
        return inst.TappedBoosters;
    }

    public static void cancelTouches()
    {
        inst.TappedOnce = false;
        inst.TappedFlap = false;
        inst.TappedBoosters = false;
    }


    public static void shakeCamera()
    {
        Camera.main.animation.Play( "Shake" );
    }

    private static void initializeAds()
    {
    }

    private static void showBanner(bool doShow)
    {
    }

    private static void procesBannerPolicy()
    {
    }

    private void hideBannerAuto()
    {
    }

    private void showBannerAuto()
    {
    }

    public static void eventObstacleGenerated( Column col )
    {
        world.lifeforms.generate();
    }


    //============================
    // States
    //============================


    private void processState()
    {
        // Each case that moves on sets a new state first, so its actions run once. A dead or
        // stunned bird ends the flight; a stun also freezes the pauseable groups for StunDuration.
        // BirdIsDead waits for that pause and for the boosters to finish, then goes to Undefined
        // so the outro runs once. Rebirth waits until no obstacles remain in the scene before
        // showing the ready dialog.
        switch( State )
        {
            case GameState.MockupWaitsToStartFlying:
                if ( tappedOnce() )
                {
                    setState( GameState.BirdIsFlapping );
                    activateGame();
                    obj.dialogReady.hide();
                }
                break;

            case GameState.BirdIsFlapping:
                if ( !birdAlive() )
                {
                    setState( GameState.BirdIsDead );
                    obj.hud.buttonPause.hide();
                    obj.hud.boosterPanel.hide();
                    boosters.stop();

                    if ( obj.flappy != null && obj.flappy.stunned() )
                    {
                        stunnedPause();
                    }
                }
                break;

            case GameState.BirdIsDead:
                if ( !StunnedPause && !boosters.running() )
                {
                    setState( GameState.Undefined );
                    activateOutro();
                }
                break;

            case GameState.Rebirth:
                if ( world.obstacles.countInScene() == 0 )
                {
                    setState( GameState.Undefined );
                    activateReady();
                }
                break;
        }
    }

    /// <summary>
    /// The background is reset to index 0 before resetScene, and the startup bonus unlocks are
    /// saved before the intro dialog appears.
    /// </summary>
    public static void activateIntro()
    {
        activateBackground( 0 );
        resetScene();
        obj.SceneFaderSolid.fadeIn( 1.0f );

        startupBonusTable.unlockItems();
        App.saveSettings();

        obj.dialogIntro.show();
    }

    public static void activateReady()
    {
        procesBannerPolicy();

        obj.dialogHUD.counter.reset();
        obj.dialogHUD.counter.rollTo( Score );
        obj.dialogHUD.updateUI();

        obj.dialogReady.show();
        // The mockup is created at x = -100, then moved under the dialog's marker so it follows
        // the dialog.
        obj.FlappyMockup = ( (GameObject)GameObject.Instantiate( ( activeMode().Level == DifficultyMode.DifficultyLevel.Mode4 ? obj.FlappyReadyPrefabWhite : obj.FlappyReadyPrefab ), new Vector3( -100, 0, 0 ), Quaternion.identity ) )
        .GetComponent<FlappyMockup>();
        obj.FlappyMockup.transform.parent = obj.dialogReady.BirdMockupPosition;
        obj.FlappyMockup.transform.position = obj.dialogReady.BirdMockupPosition.position;

        // The mode is reapplied on every ready screen so the obstacle generator always matches
        // ActiveMode, including after a mode change.
        applyMode( inst.ActiveMode );
    }

    public static void reactivateReady()
    {
        obj.SceneFaderSolid.fadeIn( 0.5f );
        // Any index other than 0 advances to the next background, so each replay shows a different
        // one.
        activateBackground( -1 );
        resetScene();
        activateReady();
    }

    public static void activateRebirth()
    {
        // Cancels a pending game-over dialog from activateOutro as well as any gradual speed
        // change, so the rebirth speed-up can take over.
        stopCoroutines();

        setState( GameState.Rebirth );
        RebirthNumber++;

        world.lifeforms.disappear();
        world.disappearBonuses();
        if ( obj.flappy != null )
        {
            obj.flappy.disappear();
        }
        world.obstacles.enableGeneration( false );
        // The remaining columns are split and cleared over RebirthSpeedupDuration; the Rebirth
        // state waits until countInScene reaches 0.
        world.obstacles.splitAndHide( 10.0f, inst.RebirthSpeedupDuration );

        world.gradualSpeedUp( inst.RebirthSpeedupDuration, 1.0f, Interpolation.quarticIO );
    }

    /// <summary>
    /// Needs FlappyMockup from activateReady, and obj.flappy must be non-null once turnIntoRealBird
    /// returns. Obstacles restart from the current Score, so after a rebirth the run goes on from
    /// the reached score. Only flights in the Default flight mode are counted.
    /// </summary>
    public static void activateGame()
    {
        obj.FlappyMockup.turnIntoRealBird();
        obj.flappy.fly();
        world.obstacles.reset();
        world.obstacles.run( Score );
        world.lifeforms.run();
        obj.hud.buttonPause.show();

        if ( flightMode() == EFlightMode.Default )
        {
            FlightNumber++;
            FlightsPerGameNumber++;

        }
    }

    public static void activateOutro()
    {
        // The record is written before saving and before Play.submitHiScores, so both see the new
        // value.
        if ( HiScoreSet )
        {
            inst.ActiveMode.HiScore = Score;
        }

        world.lifeforms.enableGeneration( false );

        startupBonusTable.unlockItems();
        App.saveSettings();

        Play.submitHiScores();

        // Started by name because stopCoroutines stops it by name, and Unity's string overload
        // only stops coroutines that were started by string.
        inst.StartCoroutine( "PauseAndGameOverDialog" );

        world.gradualSlowDown( inst.DeathSlowdownDuration, 1.0f, Interpolation.quarticO );
    }


    public static GameState state()
    {
        return State;
    }

    public static void setState( GameState state )
    {
        State = state;
    }

    public static EFlightMode flightMode()
    {
        return FlightMode;
    }

    public static void setFlightMode( EFlightMode mode )
    {
        FlightMode = mode;
    }

    public static void pause( bool doPause, bool useBanner = true )
    {
        pauseHierarchies( obj.PauseableGroups, doPause );
        Paused = doPause;
        if ( doPause )
        {
            Time.timeScale = 1.0f; //otherwise throws exception when using iTween after dialog animations
        }
    }

    public static bool paused()
    {
        return Paused;
    }

    /// <summary>
    /// Sets StunnedPause, which holds the BirdIsDead state until WaitForStunToPass clears it after
    /// StunDuration seconds.
    /// </summary>
    public static void stunnedPause()
    {
        StunnedPause = true;
        pauseHierarchies( obj.PauseableGroups, true );
        obj.flappy.playEyeballStunnedAnimtion();
        inst.StartCoroutine( "WaitForStunToPass" );
    }

    private IEnumerator WaitForStunToPass()
    {
        yield return new WaitForSeconds( StunDuration );
        StunnedPause = false;
        pauseHierarchies( obj.PauseableGroups, false );
    }

    /// <summary>
    /// The loop variable shadows the static obj field, so inside the loop obj is a transform from
    /// the array.
    /// </summary>
    private static void pauseHierarchies( Transform[] objects, bool doPause )
    {
        foreach( var obj in objects )
        {
            var protos = obj.GetComponentsInChildren<Proto>( true );

            foreach ( var proto in protos )
            {
                proto.pause( doPause );
            }
        }
    }

    /// <summary>
    /// ScorePrev is taken after the dialog is shown, so the dialog still sees the previous game's
    /// value.
    /// </summary>
    private IEnumerator PauseAndGameOverDialog()
    {
        yield return new WaitForSeconds( GameOverPause );
        obj.dialogOutro.show();
        ScorePrev = Score;
    }

    private static void stopCoroutines()
    {
        world.stopGradualMove();
        inst.StopCoroutine( "PauseAndGameOverDialog" );
    }


    #region Boosters

    public static float TimeScaleOnBoostersShow = 0.1f;
    public static Boosters boosters = new Boosters();
    #endregion

    #region StartupBonusProperties
    public static StartupBonusTable startupBonusTable = new StartupBonusTable();
    #endregion


    private static bool Paused = false;
    private static bool StunnedPause = false;
    public static int RebirthNumber = 0;
    private static EFlightMode FlightMode = EFlightMode.Default;


    private static GameState State = GameState.Undefined;
    public static int RebirthPrice = 5;
    public static int Rebirth2Price = 15;
    public static float ZOrderFX = -5.0f;


    private static int FlightNumber = 0;
    private static int FlightsPerGameNumber = 0;


    /// <summary>
    /// A missing, dead or stunned bird counts as not alive.
    /// </summary>
    private bool birdAlive()
    {
        return !( obj.flappy == null || !obj.flappy.alive() || obj.flappy.stunned() );
    }


    /// <summary>
    /// These statics outlive the component and keep their values until changed in code.
    /// </summary>
    private static int Score = 0;
    private static int ScorePrev = 0;
    private static bool HiScoreSet = false;



    private static int BerriesAmount = 0;
    private static int FliesAmount = 0;



    private static int ActiveBackground = 0;


    #region AdSupport
    public string PublisherID = "YOUR_PUBLISHER_ID";
    public string[] TestDeviceID = new string[] { "YOUR_TEST_DEVICE_ID" };
    public string BannerCompact = "YOUR_BANNER_AD_UNIT_ID";
    public string BannerInterstitial = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    public string LeaderboardIDFlights = "YOUR_LEADERBOARD_ID";
    public int MandatoryAdTime = 90;


    public int InitialFreeGames = 5;
    public int PerSessionFreeGames = 3;
    public int NumberOfFreeGames = 5;
    
    public int MaxFreePlayTime = 120;
    public int InterstitialRate = 10;
    public static bool BannerVisible = false;
    #endregion

}
