/*
 * Gathers the scene's references in one component so GSceneGame can reach them through its static
 * obj field: the bird prefabs and the live bird, the world generators, the object pools, the bonus
 * prefabs, the dialogs, the effects and the groups to pause. GSceneGame.Awake fetches this
 * component from its own GameObject, so both must sit on the same object.
 */
using UnityEngine;
using Prime31;

public class GObjects : MonoBehaviour
{
    [Header( "Logging" )]
    public AxLog log;


    [Header("Animal")]
    [HideInInspector]
    public Flappy flappy;
    [HideInInspector]
    public FlappyMockup FlappyMockup;
    public GameObject FlappyPrefab;
    public GameObject FlappyReadyPrefab;
    public GameObject FlappyDisappearPrefab;
    /// <summary>
    /// The White variants pair with the plain prefabs above; activateReady picks
    /// FlappyReadyPrefabWhite only when the active mode's level is Mode4.
    /// </summary>
    public GameObject FlappyPrefabWhite;
    public GameObject FlappyReadyPrefabWhite;
    public GameObject FlappyDisappearPrefabWhite;

    public Transform FlappyInitialPosition;

    [Header( "World" )]
    public World WorldObject;
    public CloudGenerator Clouds;
    public CityGenerator Cities;
    public ScrollSetHorizontal Trees;
    /// <summary>
    /// Every child of this transform is deleted on each scene reset.
    /// </summary>
    public Transform ProtoGroup;
    public GameObject Background;
    /// <summary>
    /// activateBackground shows entry 0 for the intro and steps through the rest cyclically on each
    /// replay.
    /// </summary>
    public Material[] BackgroundMaterials;


    [Header("Boosters")]
    public CacheGroup cacheObstacleColumn;
    public CacheGroup cacheObstacleColumnBendy;
    public CacheGroup cacheObstacleColumnDigits;
    public CacheGroup cacheObstacleColumnFloating;
    public CacheGroup cacheObstacleColumnHinge;
    public CacheGroup cacheObstacleColumnRotating;
    public CacheGroup cacheCities;
    /// <summary>
    /// initializeCacheGroups initializes indexes 0 to 3, so this array needs at least four entries.
    /// </summary>
    public CacheGroup[] cacheClouds;
    public CacheGroup cacheConsumeFx;

    [Header("Bonuses")]
    public Crown CrownPrefab;
    public BerryRaspberry BerryRaspberryPrefab;
    public StartupBonusItem[] startupBonuses;


    [Header("Introduction")]
    public IntroductionPlayer iPlayer;


    [Header("Shared UI")]
    public FaderSolid SceneFaderSolid;
    public GameObject AdFill;


    [Header("Dialogs")]
    public DialogStartup dialogStartup;
    public DialogQuit dialogQuit;
    public DialogHUD dialogHUD;
    public DialogPause dialogPause;
    public DialogReady dialogReady;
    public DialogIntro dialogIntro;
    public DialogOutro dialogOutro;
    public DialogGo dialogGo;
    public ButtonSound buttonSound;

    [Header("Aggregated dialogs")]
    public HUD hud;
    public DialogShopCommon dialogShopCommon;
    public DialogShopIndex dialogShopIndex;
    public DialogShopBoosters dialogShopBoosters;
    public DialogShopFlies dialogShopFlies;
    public DialogShopBerries dialogShopBerries;

    public DialogShopInitialize dialogShopInitializeBerries;
    public DialogShopBerriesError dialogShopBerriesError;
    public DialogShopNoBerries dialogShopNoBerries;
    public DialogShopFreeBerries dialogShopFreeBerries;
    public DialogShopFreeFlies dialogShopFreeFlies;


    [Header("Other dialogs")]
    public DialogConfirmMode4Unlock dialogConfirmMode4Unlock;
    public DialogMysteryBox dialogMysteryBoxSmall;
    public DialogMysteryBox dialogMysteryBoxLarge;



    [Header("Effects")]
    public Rigidbody2D[] ObstacleDebri;
    public DebriRing debriRing;
    public CrownFx crownFx;
    public Column10Fx column10Fx;
    public FlyFx flyFx;
    public BoosterFx boosterFx;


    [Header("Management")]
    public Transform[] PauseableGroups;
}
