/*
 * Builds the whole game scene in code: the camera, a "Game" root that carries GSceneGame, GObjects
 * and the sound objects, the prefab templates under an inactive root, object caches, scenery
 * generators, the world, a log and finally every dialog. The order of steps matters. The camera
 * comes first because Parts.Button places buttons through Camera.main. The prefabs and caches come
 * before World, which reads the cache elements and the bird prefab's parent. Dialogs.Build runs
 * last, using the same GObjects and prefabs root. Difficulty modes are filled from literal tuning
 * values, except Normal, which copies the Obstacles defaults.
 */
using UnityEngine;
using static Host.Parts;

namespace Host
{
    // The game scene, built in code from what the scripts read: GSceneGame and GObjects on one root,
    // the camera, the world, the dialogs with their buttons, and the prefabs under an inactive root.
    static class GameScene
    {
        public static void Build()
        {
            // The camera is created and tagged "MainCamera" before anything else, because
            // Parts.Button resolves Camera.main and would find none before this.
            GameObject camera = Obj("Main Camera", null, 0, 0);
            camera.transform.position = new Vector3(0, 0, -10);
            camera.tag = "MainCamera";
            Add<Camera>(camera);
            Clips(camera, ("Shake", 0.3f, null));

            GameObject root = Obj("Game", null);
            // GSceneGame and GObjects live on the same root object, so the scripts can find each
            // other there.
            GSceneGame game = Add<GSceneGame>(root);
            GObjects obj = Add<GObjects>(root);
            Add<AudioSource>(root);
            game.SoundObject = Sounds(Add<ASound>(root));
            Modes(game);

            // Templates live under this inactive root, so they never appear or run themselves.
            Transform prefabs = Hidden("Prefabs", null).transform;
            // One consume effect serves as the template for both the crown and the berry, and for
            // its own cache.
            FlyFx consumeFx = Prefabs.Fx(prefabs, "ConsumeFx");
            obj.FlappyPrefab = Prefabs.Bird(prefabs, "Flappy", "Bird").gameObject;
            obj.FlappyPrefabWhite = Prefabs.Bird(prefabs, "FlappyWhite", "WhiteBird").gameObject;
            obj.FlappyReadyPrefab = Prefabs.Mockup(prefabs, "FlappyReady", "Bird").gameObject;
            obj.FlappyReadyPrefabWhite = Prefabs.Mockup(prefabs, "FlappyReadyWhite", "WhiteBird").gameObject;
            obj.FlappyDisappearPrefab = Prefabs.Disappear(prefabs, "FlappyDisappear", "Bird").gameObject;
            obj.FlappyDisappearPrefabWhite = Prefabs.Disappear(prefabs, "FlappyDisappearWhite", "WhiteBird").gameObject;
            obj.CrownPrefab = Prefabs.Crown(prefabs, consumeFx);
            obj.BerryRaspberryPrefab = Prefabs.Berry(prefabs, consumeFx);
            obj.flyFx = Prefabs.Fx(prefabs, "FlyFx");
            obj.column10Fx = Prefabs.Column10(prefabs);
            // There are no debris bodies, so the array is left empty rather than null.
            obj.ObstacleDebri = new Rigidbody2D[0];

            obj.FlappyInitialPosition = Obj("FlappyInitialPosition", root.transform, -1, 0).transform;
            obj.ProtoGroup = Obj("ProtoGroup", root.transform).transform;
            // The 6 by 10 background starts on the Day art and can be swapped to any of the three
            // background materials below.
            obj.Background = Sprite("Background", root.transform, "Day", 0, 0, 6, 10);
            obj.BackgroundMaterials = new Material[] { Art("Day"), Art("Dusk"), Art("Night") };
            // The floor is a 20 by 1 collider at y -4.5 tagged "Floor".
            Box(Obj("Floor", root.transform, 0, -4.5f), 20, 1, "Floor");
            obj.SceneFaderSolid = Add<FaderSolid>(Sprite("SceneFaderSolid", root.transform, "Fader", 0, 0, 6, 10));
            obj.AdFill = Obj("AdFill", root.transform);

            Transform caches = Obj("Caches", root.transform).transform;
            // The last argument is how many copies each cache is given, for example 4 plain
            // columns and 2 digit columns.
            obj.cacheObstacleColumn = Prefabs.Cache(caches, "CacheColumn", Prefabs.Column<Column, ColumnHalf>(prefabs, "Column"), 4);
            obj.cacheObstacleColumnBendy = Prefabs.Cache(caches, "CacheColumnBendy", Prefabs.Bendy(prefabs), 3);
            obj.cacheObstacleColumnDigits = Prefabs.Cache(caches, "CacheColumnDigits", Prefabs.Digits(prefabs), 2);
            obj.cacheObstacleColumnFloating = Prefabs.Cache(caches, "CacheColumnFloating", Prefabs.Column<ColumnFloating, ColumnHalf>(prefabs, "ColumnFloating"), 3);
            obj.cacheObstacleColumnHinge = Prefabs.Cache(caches, "CacheColumnHinge", Prefabs.Column<ColumnHinge, ColumnHalf>(prefabs, "ColumnHinge"), 3);
            obj.cacheObstacleColumnRotating = Prefabs.Cache(caches, "CacheColumnRotating", Prefabs.Column<ColumnRotating, ColumnHalf>(prefabs, "ColumnRotating"), 3);
            obj.cacheConsumeFx = Prefabs.Cache(caches, "CacheConsumeFx", consumeFx, 4);
            obj.cacheCities = Prefabs.Cache(caches, "CacheCities", Add<Proto>(Sprite("City", prefabs, "City", 0, 0, 2, 1)), 4);
            obj.cacheClouds = new CacheGroup[4];
            // Cloud caches 1 to 4 each take their own template and texture, "Cloud1" to "Cloud4",
            // with 3 copies each.
            for (int i = 0; i < 4; i++)
                obj.cacheClouds[i] = Prefabs.Cache(caches, "CacheClouds" + (i + 1), Add<Proto>(Sprite("Cloud" + (i + 1), prefabs, "Cloud" + (i + 1), 0, 0, 1.5f, 0.7f)), 3);

            Transform scenery = Obj("Scenery", root.transform).transform;
            obj.Clouds = Add<CloudGenerator>(Obj("Clouds", scenery));
            obj.Clouds.Group = obj.Clouds.transform;
            obj.Clouds.GenerationPoint = Obj("GenerationPoint", obj.Clouds.transform, 4, 3).transform;
            obj.Clouds.IntervalMin = 2;
            obj.Clouds.IntervalMax = 4;
            obj.Clouds.HeightOffMin = -1;
            obj.Clouds.HeightOffMax = 1;
            obj.Clouds.Speed = 0.4f;
            obj.Cities = Add<CityGenerator>(Obj("Cities", scenery));
            obj.Cities.Group = obj.Cities.transform;
            obj.Cities.GenerationPoint = Obj("GenerationPoint", obj.Cities.transform, 4, -3.5f).transform;
            // The city generator's only prefab is the element held by the city cache.
            obj.Cities.CityPrefabs = new GameObject[] { obj.cacheCities.Element.gameObject };
            obj.Cities.IntervalMin = 2;
            obj.Cities.IntervalMax = 3;
            obj.Cities.Speed = 0.8f;
            obj.Trees = Add<ScrollSetHorizontal>(Obj("Trees", scenery));
            // The tree strip is built in full but starts inactive.
            obj.Trees.gameObject.SetActive(false);
            obj.Trees.LimitLeft = Obj("LimitLeft", obj.Trees.transform, -5, 0).transform;
            obj.Trees.LimitRight = Obj("LimitRight", obj.Trees.transform, 5, 0).transform;
            obj.Trees.Speed = -1.2f;
            obj.Trees.Elements = new ScrollSetElement[2];
            for (int i = 0; i < 2; i++)
            {
                // Two strips 5 wide, centred at x -2.5 and 2.5, together cover the -5 to 5 span
                // between the two limits.
                Transform trees = Sprite("Trees" + (i + 1), obj.Trees.transform, "Trees", -2.5f + 5 * i, -3.8f, 5, 0.6f).transform;
                // The anchor's local x of 0.5 is scaled by the strip's width of 5, which puts it
                // at the strip's right edge.
                Obj("<Anchor>", trees, 0.5f, 0);
                obj.Trees.Elements[i] = new ScrollSetElement { Element = trees };
            }

            // World reads the cache elements and the bird prefab set above, so it has to run after
            // them.
            obj.WorldObject = World(root.transform, obj);
            // Pausing covers these three groups: the proto objects, the world and the scenery.
            obj.PauseableGroups = new Transform[] { obj.ProtoGroup, obj.WorldObject.transform, scenery };

            obj.log = Add<AxLog>(Obj("Log", root.transform, -2.9f, 4.9f));
            Obj("Lines", obj.log.transform);
            // The log line template lives under the prefabs root, scaled 0.1 by 0.2 in place of
            // the usual text scale.
            AxLogLine line = Add<AxLogLine>(Text("LogLine", prefabs).gameObject);
            line.transform.localScale = new Vector3(0.1f, 0.2f, 1);
            obj.log.LinePrefab = line;

            // Dialogs run last, so their buttons take grid cells only after everything above
            // exists.
            Dialogs.Build(root.transform, obj, prefabs);
        }

        static ASound Sounds(ASound s)
        {
            // Sound returns the same clip for the same name, so repeated names share one clip.
            s.Flap = Sound("Flap");
            s.ColumnsPass = new AudioClip[] { Sound("ColumnsPass1"), Sound("ColumnsPass2") };
            s.ColumnsPass10th = Sound("ColumnsPass10th");
            s.CrownConsumed = Sound("CrownConsumed");
            s.ObstacleHit = Sound("ObstacleHit");
            s.GroundHit = Sound("GroundHit");
            s.ButtonClick = Sound("ButtonClick");
            s.HiScore = Sound("HiScore");
            s.LifeformDevoured = Sound("LifeformDevoured");
            s.DeathTune = Sound("DeathTune");
            s.IntroTune = Sound("IntroTune");
            s.StartupBonusClaimed = Sound("StartupBonusClaimed");
            s.StartupBonusLocked = Sound("StartupBonusLocked");
            return s;
        }

        // Normal keeps the obstacles' own defaults; Easy is wider and slower, Hard narrower and faster.
        static void Modes(GSceneGame game)
        {
            // Normal copies its values from the field defaults of a fresh Obstacles instance. The
            // last three numbers of each mode are the berry, fly and bug generation values.
            Obstacles defaults = new Obstacles();
            game.ModeNormal = Mode(GSceneGame.DifficultyMode.DifficultyLevel.Normal, "leaderboard.normal",
                defaults.SplitOffsetYMin, defaults.SplitOffsetYMax, defaults.SplitMin, defaults.SplitMax,
                defaults.Speed, defaults.Interval, defaults.TiltedColumnAngleMin, defaults.TiltedColumnAngleMax, 40, 20, 5);
            // Easy uses one fixed split of 2.8 and tilts of only ±5; Hard and Mode4 tilt up to
            // ±15.
            game.ModeEasy = Mode(GSceneGame.DifficultyMode.DifficultyLevel.Easy, "leaderboard.easy",
                -0.3f, 0.3f, 2.8f, 2.8f, 1.5f, 3.0f, -5, 5, 100, 100, 100);
            game.ModeHard = Mode(GSceneGame.DifficultyMode.DifficultyLevel.Hard, "leaderboard.hard",
                -1.5f, 2.3f, 1.4f, 1.5f, 2.2f, 2.2f, -15, 15, 30, 20, 5);
            game.Mode4 = Mode(GSceneGame.DifficultyMode.DifficultyLevel.Mode4, "leaderboard.mode4",
                -1.5f, 2.3f, 1.5f, 1.7f, 2.0f, 2.4f, -15, 15, 50, 30, 10);
        }

        static GSceneGame.DifficultyMode Mode(GSceneGame.DifficultyMode.DifficultyLevel level, string leaderboard,
            float offsetMin, float offsetMax, float splitMin, float splitMax, float speed, float interval,
            float tiltMin, float tiltMax, int berries, int flies, int bugs)
        {
            // The single bug value fills all four bug generators, so they cannot differ within a
            // mode.
            return new GSceneGame.DifficultyMode
            {
                Level = level, LeaderboardID = leaderboard,
                SplitOffsetYMin = offsetMin, SplitOffsetYMax = offsetMax, ObstacleSplitMin = splitMin, ObstacleSplitMax = splitMax,
                ObstacleSpeed = speed, ObstacleInterval = interval, TiltedColumnAngleMin = tiltMin, TiltedColumnAngleMax = tiltMax,
                BerryGen = berries, FlyGen = flies, SpeedBugGen = bugs, MagnetBugGen = bugs, ShieldBugGen = bugs, SurpriseBugGen = bugs,
            };
        }

        static World World(Transform root, GObjects obj)
        {
            World world = Add<World>(Obj("World", root));
            // The world bounds form a 12 by 12 box centred on the origin.
            world.WorldBounds = new Bounds(Vector3.zero, new Vector3(12, 12, 0));
            world.GroupGeneral = Obj("GroupGeneral", world.transform).transform;
            world.GroupObstacles = Obj("GroupObstacles", world.transform).transform;
            world.GroupBonuses = Obj("GroupBonuses", world.transform).transform;
            world.GroupLifeforms = Obj("GroupLifeforms", world.transform).transform;

            Obstacles obstacles = Add<Obstacles>(Obj("Obstacles", world.transform));
            obstacles.GenerationPoint = Obj("GenerationPoint", obstacles.transform, 4.5f, 0).transform;
            // Each cast throws if its cache element is not of the expected column type.
            obstacles.ColumnPrefab = (Column)obj.cacheObstacleColumn.Element;
            obstacles.ColumnBendyPrefab = (ColumnBendy)obj.cacheObstacleColumnBendy.Element;
            obstacles.ColumnDigitsPrefab = (ColumnDigits)obj.cacheObstacleColumnDigits.Element;
            obstacles.ColumnFloatingPrefab = (ColumnFloating)obj.cacheObstacleColumnFloating.Element;
            obstacles.ColumnHingePrefab = (ColumnHinge)obj.cacheObstacleColumnHinge.Element;
            obstacles.ColumnRotatingPrefab = (ColumnRotating)obj.cacheObstacleColumnRotating.Element;
            world.obstacles = obstacles;

            // The lifeform templates go under the same parent as the bird prefab.
            Transform prefabs = obj.FlappyPrefab.transform.parent;
            Lifeforms lifeforms = Add<Lifeforms>(Obj("Lifeforms", world.transform));
            lifeforms.FlyPrefab = Prefabs.Lifeform<LifeformFly>(prefabs, "Fly");
            lifeforms.SpeedBug = Prefabs.Lifeform<LifeformSpeedBug>(prefabs, "SpeedBug");
            lifeforms.MagnetBug = Prefabs.Lifeform<LifeformMagnetBug>(prefabs, "MagnetBug");
            lifeforms.ShieldBug = Prefabs.Lifeform<LifeformShieldBug>(prefabs, "ShieldBug");
            lifeforms.SurpriseBug = Prefabs.Lifeform<LifeformSurpriseBug>(prefabs, "SurpriseBug");
            // Lifeforms have a single generation point at x 4.5, the same spot as the obstacles.
            lifeforms.GenerationPoint = new Transform[] { Obj("GenerationPoint", lifeforms.transform, 4.5f, 0).transform };
            world.lifeforms = lifeforms;
            return world;
        }
    }
}
