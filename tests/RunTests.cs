using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RunTests
{
    [Fact]
    public void PlayOpensTheRunAtTheSavedLevelsSpeedAndStartsAfterOneSecond()
    {
        Play.Start();
        // After two frames the road is eight segments of length 8 starting at z = 0; the first two
        // have no obstacles, and each of the rest holds at least one coin.
        SaveDateHandler.SaveGameData(new SaveData { CarData = new CarData(3, 3, 16, 6.5f, 6, 10, 2, 50) });
        Object.FindObjectOfType<MainSceneHUDManager>().PlayGame();
        Engine.Step();
        Engine.Step();
        var road = Play.Roads.livingSegments;
        Assert.Equal(8, road.Count);
        for (int i = 0; i < 8; i++)
        {
            Assert.Equal(new Vector3(0, 0, 8 * i).ToString(), road[i].GetStartPosition().ToString());
            Assert.Equal(i < 2, road[i].obstacles.Count == 0);
        }
        Assert.True(road.Skip(2).All(s => s.obstacles.Any(o => o.GetComponent<Coin>())));
        // Level 2 gives speed 8.4 against 7.45 at level 1, 0.95 more per level.
        Assert.Equal(8.4f, Play.Car.Speed, 3);
        Assert.Equal(road[0], Play.Car.currentSegment);

        // The car stays at z = 0 through 0.9 s and has moved by 1.1 s, so it starts after about
        // one second.
        Play.Run(0.9f);
        Assert.Equal(0, Play.Car.transform.position.z);
        Play.Run(0.2f);
        Assert.True(Play.Car.transform.position.z > 0);
    }

    [Fact]
    public void TheCarDrivesDownAnEndlessRoadOfReusedSegmentsAndTheSecondRoadAfterFiftyMetres()
    {
        var car = Play.StartRun();
        car.Invincible = true;
        Assert.Equal(7.45f, car.Speed, 3);
        var z = car.transform.position.z;
        Play.Run(1);
        // One second moves the car 7.45 units, its speed in units per second.
        Assert.Equal(7.45f, car.transform.position.z - z, 0.01f);
        Assert.True(car.IsGround);
        Assert.True(Play.Until(() => Engine.Components<DoubleObstacle>().Any(d => d.transform.position.x > 0), 5), "pairs take the right lanes too");

        var first = Play.Roads.livingSegments[0];
        Assert.True(Play.Until(() => car.currentSegment != first));
        Assert.Equal(Play.Roads.livingSegments[0], car.currentSegment);
        // A passed segment comes back at the far end, keeping the count at eight, and is filled
        // with obstacles again.
        Assert.True(Play.Until(() => Play.Roads.livingSegments.IndexOf(first) > 0), "a passed segment comes back from the pool");
        Assert.Equal(8, Play.Roads.livingSegments.Count);
        Assert.True(first.obstacles.Count > 0);

        Assert.True(Play.Until(() => Play.Roads.livingSegments.Any(s => !s.name.StartsWith("Flat"))));
        // Other kinds than Flat show up only when the road already reaches past z = 50.
        Assert.True(Play.Roads.livingSegments.Last().GetStartPosition().z > 50);

        // With the second road's length set to 0 the road still keeps growing.
        Play.Roads.Roads[1].Length = 0;
        var last = Play.Roads.livingSegments.Last();
        Assert.True(Play.Until(() => Play.Roads.livingSegments.Last() != last, 5), "past the last road, its segments go on");
    }

    [Fact]
    public void ArrowsAndSidewaysSwipesChangeLaneUpToTheRoadsEdge()
    {
        var car = Play.StartRun();
        // Right, right, right, left moves the car through lanes 1, 2, 2 and 1, at x = lane × 2;
        // the third press is blocked at the edge, and the swipe then brings the car to lane 0.
        foreach (var (press, lane) in new[] { (1, 1), (1, 2), (1, 2), (-1, 1) })
        {
            Engine.PressKey(press > 0 ? KeyCode.RightArrow : KeyCode.LeftArrow);
            Play.Run(0.2f);
            Assert.Equal(lane, car.CurrentDirectionIndex);
            Assert.Equal(lane * 2, car.transform.position.x, 0);
        }
        Engine.Touch(-200, 0);
        Play.Run(0.2f);
        Assert.Equal(0, car.CurrentDirectionIndex);
        // Four sounds for five inputs: the blocked press plays none.
        Assert.Equal(4, Play.Log.ToString().Split("sound: TrunRotation").Length - 1);
    }

    [Fact]
    public void UpArrowAndUpwardSwipeJumpAndTheCarLandsAgain()
    {
        var car = Play.StartRun();
        foreach (var jump in new System.Action[] { () => Engine.PressKey(KeyCode.UpArrow), () => Engine.Touch(0, 200) })
        {
            jump();
            Play.Run(0.3f);
            // Each jump lifts the car above 1.5 by 0.3 s, and it is back near the ground one
            // second later.
            Assert.True(car.transform.position.y > 1.5f && !car.IsGround);
            Play.Run(1);
            Assert.True(car.IsGround && car.transform.position.y < 0.2f);
        }
        Assert.Equal(2, Play.Log.ToString().Split("sound: JumpAudio").Length - 1);
    }

    [Fact]
    public void HoldingSpaceInTheAirFliesTheJetpackUntilTheFillRunsOutThenItRefills()
    {
        var car = Play.StartRun();
        car.Invincible = true;
        var fill = Play.Find<Image>("JetpackFill");
        Engine.PressKey(KeyCode.Space, 0.5f);
        Play.Run(0.6f);
        // Space held on the ground flies nothing, so the fill stays full.
        Assert.Equal(1, fill.fillAmount);

        Engine.PressKey(KeyCode.UpArrow);
        Play.Run(0.1f);
        Engine.PressKey(KeyCode.Space, 1.6f);
        Play.Run(0.75f);
        // About 0.75 s of flight empties half the fill, so a full one lasts about 1.5 s; once it
        // is empty the car holds at height 4.2.
        Assert.Equal(0.5f, fill.fillAmount, 1);
        Assert.True(car.transform.position.y > 2.1f);
        Play.Run(0.8f);
        Assert.Equal(0, fill.fillAmount);
        Assert.Equal(4.2f, car.transform.position.y, 3);

        // The fill stays empty for 0.7 s after running out, then refills to above 0.3 within
        // another 1.5 s.
        Play.Run(0.7f);
        Assert.Equal(0, fill.fillAmount);
        Play.Run(1.5f);
        Assert.True(fill.fillAmount > 0.3f);

        Assert.True(Play.Until(() => fill.fillAmount == 1 && car.IsGround, 3));
        // An upward swipe held for 1 s also flies the jetpack.
        Engine.Touch(0, 200, 1);
        Play.Run(0.8f);
        Assert.True(car.transform.position.y > 3 && fill.fillAmount < 1);
    }

    [Fact]
    public void CoinsAreCollectedAndCountedOnTheHudButNotLeftOnObstacles()
    {
        var car = Play.StartRun();
        var coins = Play.Roads.livingSegments.SelectMany(s => s.obstacles).Where(o => o.name.StartsWith("Coin")).ToList();
        // Some coins are already gone when the run starts, and every one left keeps 0.5 units
        // clear of colliders on the Obstacle layer.
        Assert.Contains(coins, c => !c);
        Assert.All(coins.Where(c => c), c => Assert.Empty(Physics.OverlapSphere(c.transform.position, 0.5f, 1 << LayerMask.NameToLayer("Obstacle"))));

        car.Invincible = true;
        var coin = Engine.Components<Coin>().First(c => c.transform.position.z > 10);
        car.CurrentDirectionIndex = (int)System.Math.Round(coin.transform.position.x / 2);
        Assert.True(Play.Until(() => !coin));
        Assert.Contains("sound: CoinAudio", Play.Log.ToString());
        var manager = Object.FindObjectOfType<GameManager>();
        Assert.True(manager.AmountOfCoin > 0);
        // Within 1.1 s the HUD shows the coin count and the whole metres driven.
        Assert.True(Play.Until(() => Play.Text("CoinText") == manager.AmountOfCoin + "个"
            && Play.Text("MileageText") == (int)car.transform.position.z + "m", 1.1f));

    }

    [Fact]
    public void TheCameraFollowsTheCarAndTheWorldIsCurved()
    {
        var car = Play.StartRun();
        Play.Run(1);
        var camera = GameObject.FindObjectOfType<CameraController>().transform.position;
        // The camera stays 6 units behind the car at height 3, and the global curve strength is
        // 0.01.
        Assert.Equal(car.transform.position.z - 6, camera.z, 1);
        Assert.Equal(3, camera.y);
        Assert.Equal(0.01f, Shader.GetGlobalFloat(Shader.PropertyToID("_CurveStrength")));
    }
}
