/*
 * Builds the two scenes from code when Engine.LoadScene calls the registered builder. MainMenu
 * attaches four Text children to the menu HUD. Mobile first makes assets (coin, obstacles, road
 * segments, toast, objectives) and takes each out of the scene with Engine.Prefab, then makes the
 * scene objects that hold references to them. Builders run while the engine's live flag is false,
 * so no Awake or OnEnable fires until every field is assigned.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the scenes "Main" and "Mobile" in code, as their scene files would hold them
/// (objects, components, field values, and prefabs kept outside the scene).
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Must run before Engine.LoadScene, which looks the builder up by name and would throw on a
    /// name not registered here.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("Main", MainMenu);
        Engine.RegisterScene("Mobile", Mobile);
    }

    /// <summary>
    /// Makes a new named object with one added component T. With a parent the object becomes its
    /// child; without one it stays a root, and only active roots are woken when the load ends.
    /// </summary>
    static T Add<T>(string name, Component parent = null) where T : Component, new()
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        return go.AddComponent<T>();
    }

    static Text Text(string name, Component parent, string text = "")
    {
        var t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    /// <summary>
    /// Adds the collider to the owner's own object rather than to a new child.
    /// </summary>
    static BoxCollider Box(Component owner, Vector3 center, Vector3 size, bool isTrigger)
    {
        var box = owner.gameObject.AddComponent<BoxCollider>();
        box.center = center;
        box.size = size;
        box.isTrigger = isTrigger;
        return box;
    }

    static void MainMenu()
    {
        var hud = Add<MainSceneHUDManager>("MainSceneHUD");
        hud.CarLevelText = Text("CarLevelText", hud);
        hud.EnergyCrystalsText = Text("EnergyCrystalsText", hud);
        hud.ToatalMileageText = Text("ToatalMileageText", hud);
        hud.CarLevelDescriptionText = Text("CarLevelDescriptionText", hud);
    }

    static void Mobile()
    {
        // With the engine's layer table these are 6 and 7, so the masks below are 1 << 6 = 64 and
        // 1 << 7 = 128.
        int ground = LayerMask.NameToLayer("Ground"), obstacle = LayerMask.NameToLayer("Obstacle");

        var coin = Add<Coin>("Coin");
        coin.vfx = Engine.Prefab(new GameObject("CoinVFX"));
        coin.LayerMask = 1 << obstacle;
        coin.tag = "Coin";
        Box(coin, new Vector3(0, 0.4f, 0), Vector3.one * 0.8f, true);
        // Taken out only after it is fully set up. Prefab walks the whole hierarchy, so the coin
        // is never woken or stepped itself; only its clones run.
        Engine.Prefab(coin.gameObject);

        var single = Add<Obstacle>("Obstacle");
        Box(single, new Vector3(0, 0.5f, 0), new Vector3(1.5f, 1, 1), true);
        var pair = Add<DoubleObstacle>("DoubleObstacle");
        Box(pair, new Vector3(0, 0.5f, 0), new Vector3(3.5f, 1, 1), true);
        pair.gameObject.AddComponent<NewBehaviourScript>();
        // Gives both obstacle prefabs the same tag and layer. Clones copy tag and layer from their
        // source, so every spawned obstacle carries them.
        var obstacles = new IObstacle[] { single, pair };
        foreach (var o in obstacles)
        {
            o.tag = "Obstacle";
            o.gameObject.layer = obstacle;
            Engine.Prefab(o.gameObject);
        }

        Segment Segment(string name, int height, int width)
        {
            var s = Add<Segment>(name);
            s.Height = height;
            s.WidthAmout = width;
            s.Distance = 8;
            s.PossiblePosition = new[] { 0.5f };
            s.Obstacles = obstacles;
            s.Paths = new GameObject("Paths").transform;
            s.Paths.SetParent(s.transform);
            foreach (var z in new[] { 0f, 8f })
            {
                var point = new GameObject("Path");
                point.transform.position = new Vector3(0, 0, z);
                point.transform.SetParent(s.Paths);
            }
            var floor = Add<Transform>("Ground", s);
            floor.gameObject.layer = ground;
            // The box's top sits at y = height and its bottom at y = -1: height 0 gives centre
            // -0.5 and size 1, height 1 gives centre 0 and size 2. Width 5 spans 10 units in x,
            // and z runs from 0 to 8.
            Box(floor, new Vector3(0, (height - 1) / 2f, 4), new Vector3(width * 2, height + 1, 8), false);
            Engine.Prefab(s.gameObject);
            return s;
        }
        Segment flat = Segment("Flat", 0, 5), raised = Segment("Raised", 1, 5), narrow = Segment("Narrow", 0, 3);

        var game = Add<GameManager>("GameManager");
        var roads = Add<RoadManager>("RoadManager");
        roads.Theme = roads.gameObject.AddComponent<Theme>();
        roads.Theme.Coin = coin.gameObject;
        roads.Theme.SpaceOfCoin = 1.5f;
        roads.livingSegments = new List<Segment>();
        roads.LiveSegmentCount = 8;
        roads.SaveSegmentAmount = 2;
        var firstRoad = Add<Road>("FirstRoad");
        firstRoad.Segments = new[] { flat };
        firstRoad.Length = 50;
        var secondRoad = Add<Road>("SecondRoad");
        secondRoad.Segments = new[] { flat, raised, narrow };
        secondRoad.Length = 1e9f;
        roads.Roads = new[] { firstRoad, secondRoad };

        var camera = new GameObject("Main Camera");
        camera.transform.position = new Vector3(0, 3, -6);
        var car = Add<Car>("Car");
        car.AudioSource = car.gameObject.AddComponent<AudioSource>();
        car.TrunRotation = new AudioClip { name = "TrunRotation" };
        car.JumpAudio = new AudioClip { name = "JumpAudio" };
        car.CoinAudio = new AudioClip { name = "CoinAudio" };
        car.CarStats = ScriptableObject.CreateInstance<CarStats>();
        car.camera = camera;
        car.HitVFX = Engine.Prefab(new GameObject("HitVFX"));
        car.CarPrefab = Add<Transform>("Model", car).gameObject;
        car.ShieldPrefab = Add<Transform>("Shield", car).gameObject;
        // Starts inactive; the host prints ", shield" only while it is active.
        car.ShieldPrefab.SetActive(false);
        car.collider = Box(car, new Vector3(0, 0.5f, 0), new Vector3(1, 1, 2), true);
        car.rigidbody = car.gameObject.AddComponent<Rigidbody>();
        car.GroundCheckLayer = 1 << ground;
        car.DirectionOffect = 2;
        car.gameObject.AddComponent<CarCollisionManager>();
        car.gameObject.AddComponent<Jetpack>();
        car.gameObject.AddComponent<CarInputHandler>();
        // These cross references are filled before any script runs, since the builder finishes
        // before the scene load wakes anything.
        roads.Car = car;
        game.m_Car = car;
        game.m_RoadManager = roads;
        game.DelayTimeOfStartGame = 1;
        camera.AddComponent<CameraController>().FollowTarget = car.transform;
        camera.AddComponent<WorldCurver>();

        var hud = Add<UIManager>("HUD");
        hud.CoinText = Text("CoinText", hud);
        hud.MileageText = Text("MileageText", hud);
        hud.FpsText = Text("FpsText", hud);
        hud.gameObject.AddComponent<JetpackFillAmount>().FillAmountText = Add<Image>("JetpackFill", hud);
        hud.gameObject.AddComponent<LifeFillCounter>().FillAmountText = Add<Image>("LifeFill", hud);
        var objectiveHud = hud.gameObject.AddComponent<ObjectiveHUDManager>();
        objectiveHud.ObjectiveRect = Add<RectTransform>("ObjectiveRect", hud);
        var toast = Add<ObjectiveToast>("ObjectiveToast");
        toast.TitleText = Text("Title", toast);
        toast.DescriptionText = Text("Description", toast);
        toast.CounterText = Text("Counter", toast);
        toast.CanvasGroup = toast.gameObject.AddComponent<CanvasGroup>();
        toast.LayoutGroup = toast.gameObject.AddComponent<LayoutGroup>();
        // With straight lines between keys, the fade-in curve gives 200 at time 0, 100 at 0.5 and
        // 0 at 1. The fade-out curve runs the other way.
        toast.FadeInCurve = new AnimationCurve { keys = new[] { new Keyframe(0, 200), new Keyframe(1, 0) } };
        toast.FadeOutCurve = new AnimationCurve { keys = new[] { new Keyframe(0, 0), new Keyframe(1, 200) } };
        objectiveHud.objectiveToastPrimary = toast;
        Engine.Prefab(toast.gameObject);

        // Each objective is a prefab whose TitleText is its object name. The list handed to
        // ObjectiveManager holds these prefabs, not scene objects.
        Objective Objective(string title)
        {
            var o = Add<Objective>(title);
            o.TitleText = title;
            Engine.Prefab(o.gameObject);
            return o;
        }
        var oneRun = Objective("单场里程");
        oneRun.gameObject.AddComponent<ObjectiveReachMileage>().ReachMileages = new float[] { 100, 200, 300 };
        var total = Objective("累计里程");
        total.gameObject.AddComponent<ObjectiveTotalReachMileage>().TotalReachMileage = 1000;
        var hang = Objective("滞空时间");
        hang.gameObject.AddComponent<ObjetctiveTimeInSuspension>().TimeInSuspension = 10;
        hud.gameObject.AddComponent<ObjectiveManager>().Objectives = new List<Objective> { oneRun, total, hang };

        game.GameOverPrefab = Text("GameOver", null, "游戏结束").gameObject;
        // It stays in the scene but inactive, so the load does not wake it and the host does not
        // print its text until something activates it.
        game.GameOverPrefab.SetActive(false);
    }
}
