/*
 * Checks the objectives of a run: which two run, their levels and targets, how their counters
 * follow the car, how a completed one levels up and fades out, and what the S key saves. Saves are
 * built by the Save helper with objectives in progress; completed ones sit in the parallel
 * ObjectivesDictKey and ObjectivesDictValue lists, keyed by title.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ObjectiveTests
{
    static SaveData Save(params ObjectiveData[] inProgress)
    {
        var save = new SaveData();
        save.Objectives.AddRange(inProgress);
        return save;
    }

    static List<Objective> Running => Object.FindObjectOfType<ObjectiveManager>().ObjectivesInRunning;
    /// <summary>
    /// Single throws unless exactly one running objective has this title.
    /// </summary>
    static Objective Running1(string title) => Running.Single(o => o.TitleText == title);
    static ObjectiveToast Toast(string title) => Object.FindObjectOfType<ObjectiveHUDManager>().objectiveDict[Running1(title)];

    [Fact]
    public void ARunStartsWithTwoObjectivesSavedOnesWithTheirProgressNewOnesAtTheirCompletedLevel()
    {
        // The first objective is in progress with 300 done at level 2; the second is only in the
        // completed lists, at level 3, and must come back at that level.
        var save = Save(new ObjectiveData("累计里程", 300, 2));
        save.ObjectivesDictKey.Add("单场里程");
        save.ObjectivesDictValue.Add(new ObjectiveData("单场里程", 0, 3));
        var car = Play.StartRun(seed: 2, save: save);

        Assert.Equal(new[] { "累计里程", "单场里程" }, Running.Select(o => o.TitleText));
        Assert.Equal(new[] { 2, 3 }, Running.Select(o => o.Level));
        var toasts = Object.FindObjectOfType<ObjectiveHUDManager>().ObjectiveRect;
        Assert.Equal(2, toasts.childCount);
        Assert.Equal("累计里程", Toast("累计里程").TitleText.text);
        Assert.Equal("在游戏总共达到2000m ", Toast("累计里程").DescriptionText.text);
        // The total-distance counter adds the saved 300 to the metres driven, truncated, over the
        // level 2 target of 2000.
        Assert.Equal((int)(300 + car.transform.position.z) + "/2000m", Toast("累计里程").CounterText.text);
        var target = Running1("单场里程").GetComponent<ObjectiveReachMileage>().ReachMileage;
        Assert.Contains(target, new float[] { 300, 600, 900 });
        Assert.Equal((int)car.transform.position.z + "/" + target + "m", Toast("单场里程").CounterText.text);
    }

    [Fact]
    public void CountersFollowTheRunAndTheTimeInTheAir()
    {
        var car = Play.StartRun(save: Save(new ObjectiveData("累计里程", 300, 1), new ObjectiveData("滞空时间", 5.2f, 1)));
        Engine.PressKey(KeyCode.UpArrow);
        Play.Run(0.1f);
        // The jump plus 1.2 s of held Space keeps the car up about 1.3 s, so the saved 5.2 s
        // becomes about 6.5, shown truncated as 6 of 10.
        Engine.PressKey(KeyCode.Space, 1.2f);
        Play.Run(1.2f);
        Assert.Equal((int)(300 + car.transform.position.z) + "/1000m", Toast("累计里程").CounterText.text);
        Assert.Equal("6/10s", Toast("滞空时间").CounterText.text);
    }

    [Fact]
    public void ACompletedObjectiveLevelsUpFadesOutAndComesBackWithAHigherTarget()
    {
        Play.StartRun(seed: 3, save: Save(new ObjectiveData("累计里程", 995, 1), new ObjectiveData("滞空时间", 0, 1)));
        var total = Running1("累计里程");
        var toast = Toast("累计里程");
        // 995 of 1000 completes within 2 s and moves the objective to level 2; 3.1 s later its
        // toast has faded to alpha 0.
        Assert.True(Play.Until(() => total.isComplete, 2));
        Assert.Equal(2, total.Level);
        Play.Run(3.1f);
        Assert.Equal(0, toast.CanvasGroup.alpha);

        Engine.PressKey(KeyCode.S);
        Engine.Step();
        // After an S save the completed objective is stored at level 2 with its amount reset to 0,
        // while the other stays in the in-progress list.
        Assert.Equal(new[] { "累计里程" }, Play.Saved.ObjectivesDictKey);
        Assert.Equal(2, Play.Saved.ObjectivesDictValue[0].Level);
        Assert.Equal(0, Play.Saved.ObjectivesDictValue[0].Amount);
        Assert.Equal(new[] { "滞空时间" }, Play.Saved.Objectives.Select(o => o.Title));

        Play.OpenMenu();
        Play.Drive();
        // A new run brings the completed objective back at level 2 with the 2000 m target.
        Assert.Equal(2, Running1("累计里程").Level);
        Assert.EndsWith("/2000m", Toast("累计里程").CounterText.text);
    }

    [Fact]
    public void TheSKeySavesMidRun()
    {
        var car = Play.StartRun(save: new SaveData { EnergyCrystals = 5, TotalMileage = 50 });
        car.Invincible = true;
        var coin = Engine.Components<Coin>().First(c => c.transform.position.z > 10);
        Play.SteerTo(coin);
        Assert.True(Play.Until(() => !coin));
        Engine.PressKey(KeyCode.S);
        Engine.Step();
        // A mid-run save adds the coins collected and the whole metres driven to the saved 5
        // crystals and 50 metres, and stores the running objectives in order.
        Assert.Equal(5 + Singleton<GameManager>.Instance.AmountOfCoin, Play.Saved.EnergyCrystals);
        Assert.Equal(50 + (int)car.transform.position.z, Play.Saved.TotalMileage);
        Assert.Equal(Running.Select(o => o.TitleText), Play.Saved.Objectives.Select(o => o.Title));
    }
}
