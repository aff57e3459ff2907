using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in keeps one scene and one save: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's scenes from a clean save and steps the stand-in's frame loop.</summary>
static class Play
{
    public static StringWriter Log;

    public static void Start(int seed = 1)
    {
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(seed);
        Console.SetOut(Log = new StringWriter());
        Scenes.Register();
        OpenMenu();
    }

    public static void OpenMenu()
    {
        Engine.LoadScene("Main");
        Engine.Step();
    }

    /// <summary>From the menu's Play button to the car moving.</summary>
    public static Car Drive()
    {
        Object.FindObjectOfType<MainSceneHUDManager>().PlayGame();
        Run(1.1f);
        return Car;
    }

    public static Car StartRun(int seed = 1, SaveData save = null)
    {
        Start(seed);
        if (save != null) SaveDateHandler.SaveGameData(save);
        return Drive();
    }

    public static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) Engine.Step();
    }

    public static bool Until(Func<bool> done, float seconds = 60)
    {
        for (int i = 0; i < seconds / Time.deltaTime; i++)
        {
            Engine.Step();
            if (done()) return true;
        }
        return false;
    }

    public static Car Car => Object.FindObjectOfType<Car>();
    public static RoadManager Roads => Object.FindObjectOfType<RoadManager>();
    public static float Lives => Car.CarStats.currentLife;
    public static T Find<T>(string name) where T : Component => Engine.Components<T>().First(c => c.name == name);
    public static string Text(string name) => Find<Text>(name).text;
    public static SaveData Saved => JsonUtility.FromJson<SaveData>(PlayerPrefs.GetString("GameData"));

    /// <summary>Steers the car into the lane of a thing ahead.</summary>
    public static void SteerTo(Component thing) => Car.CurrentDirectionIndex = (int)Math.Round(thing.transform.position.x / 2);

    public static Collider ObstacleAhead(float minimumOffset = 0) => Engine.Components<Collider>().First(c => c.tag == "Obstacle"
        && c.transform.position.z > Car.transform.position.z + 4 && Math.Abs(c.transform.position.x) >= minimumOffset);

    /// <summary>Drives until the next segment is the named one and the car is `before` units short of entering it.</summary>
    public static void ApproachSegment(string name, float before = 0.3f)
    {
        Assert.True(Until(() => Roads.livingSegments[1].name.StartsWith(name) && !Roads.livingSegments[0].name.StartsWith(name)
            && Car.transform.position.z + Car.CarLenght > Roads.livingSegments[0].WorldDistance() - before, 120));
    }
}
