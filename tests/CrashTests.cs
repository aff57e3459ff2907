/*
 * Checks the ways a run loses a life and what follows: hitting an obstacle, falling off a narrow
 * segment, driving into the side of a raised or narrower segment, and the game over at zero lives.
 * Each test starts a fresh run through Play, most set Invincible, which still lets falls and side
 * crashes cost a life, and Play.Until then steps frames until the life count drops or its time
 * limit runs out.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CrashTests
{
    [Fact]
    public void HittingAnObstacleCostsALifeThenTheCarComesBackShielded()
    {
        var car = Play.StartRun();
        // Keeping the obstacle at least 2 units off the centre means it is out of lane 0, where
        // the car comes back after the crash, so the second SteerTo really moves the car back into
        // line with it.
        var obstacle = Play.ObstacleAhead(minimumOffset: 2);
        Play.SteerTo(obstacle);
        Assert.True(Play.Until(() => Play.Lives < 3));
        Assert.Equal(2, Play.Lives);
        // One life lost out of three shows as a fill of 2/3, compared to three decimals.
        Assert.Equal(2 / 3f, Play.Find<Image>("LifeFill").fillAmount, 3);
        Assert.Contains(Engine.Components<Transform>(), t => t.name == "HitVFX(Clone)");
        // After the hit the car's model is hidden, and for the next 1.4 s the car stays exactly
        // where it stopped.
        Assert.False(car.CarPrefab.activeSelf);
        var stoppedAt = car.transform.position;
        Play.Run(1.4f);
        Assert.Equal(stoppedAt, car.transform.position);

        // It reappears within a further 0.2 s, 4 units along z past the start of the first living
        // segment, in lane 0, shielded, with the run still going.
        Assert.True(Play.Until(() => car.CarPrefab.activeSelf, 0.2f));
        var start = Play.Roads.livingSegments[0].GetStartPosition();
        Assert.Equal(new Vector3(start.x, start.y, start.z + 4), car.transform.position);
        Assert.Equal(0, car.CurrentDirectionIndex);
        Assert.True(car.ShieldPrefab.activeSelf && Singleton<GameManager>.Instance.Running);

        Play.SteerTo(obstacle);
        // Waits up to 1 s for the car's bounds to overlap that same obstacle, checked on the
        // Obstacle layer only; the shield takes this hit, so lives stay at 2 for 1.5 s, and 0.5 s
        // later the shield is gone.
        Assert.True(Play.Until(() => Physics.OverlapBox(car.collider.bounds.center, car.collider.bounds.extents, Quaternion.identity,
            1 << LayerMask.NameToLayer("Obstacle")).Contains(obstacle), 1));
        Play.Run(1.5f);
        Assert.Equal(2, Play.Lives);
        Play.Run(0.5f);
        Assert.False(car.ShieldPrefab.activeSelf);
    }

    [Fact]
    public void FallingOffTheRoadCostsALife()
    {
        var car = Play.StartRun();
        car.Invincible = true;
        // Stopping 3 units out leaves room to move over to lane 2 before the second call brings
        // the car to 0.3 units short of the narrow segment.
        Play.ApproachSegment("Narrow", 3);
        car.CurrentDirectionIndex = 2;
        Play.ApproachSegment("Narrow");
        var lives = Play.Lives;
        // Jumping from lane 2 carries the car past the narrow segment's edge, so the life goes by
        // falling, with y ending below -1, unlike the side crash tested further down.
        Engine.PressKey(KeyCode.UpArrow);
        Assert.True(Play.Until(() => Play.Lives < lives, 3));
        Assert.True(car.transform.position.y < -1);
        Assert.Equal(lives - 1, Play.Lives);
    }

    [Fact]
    public void DrivingIntoAHigherSegmentCostsALifeUnlessTheCarJumpsOntoIt()
    {
        var car = Play.StartRun();
        car.Invincible = true;
        Play.ApproachSegment("Raised");
        var raised = Play.Roads.livingSegments[1];
        var lives = Play.Lives;
        Engine.PressKey(KeyCode.UpArrow);
        // Jumping just before the raised segment lands the car on top of it, between heights 1 and
        // 1.2, with no life lost.
        Assert.True(Play.Until(() => car.IsGround && car.currentSegment == raised, 2));
        Assert.InRange(car.transform.position.y, 1, 1.2f);
        Assert.Equal(lives, Play.Lives);

        // Reaching the next raised segment without jumping costs the life within 0.1 s.
        Play.ApproachSegment("Raised");
        Assert.True(Play.Until(() => Play.Lives < lives, 0.1f));
        Assert.Equal(lives - 1, Play.Lives);
    }

    [Fact]
    public void EnteringANarrowerSegmentOutsideItsLanesCostsALife()
    {
        var car = Play.StartRun();
        car.Invincible = true;
        Play.ApproachSegment("Narrow", 3);
        // Lane -2 sits at x = -4, outside the narrow segment's lanes: the car loses the life
        // within 0.5 s while staying above y = -1, so it crashed rather than fell.
        car.CurrentDirectionIndex = -2;
        var lives = Play.Lives;
        Assert.True(Play.Until(() => Play.Lives < lives, 0.5f));
        Assert.Equal(lives - 1, Play.Lives);
        Assert.True(car.transform.position.y > -1);
    }

    [Fact]
    public void ACrashOnAReusedSegmentCostsOneLife()
    {
        var car = Play.StartRun();
        car.Invincible = true;
        var first = Play.Roads.livingSegments[0];
        Assert.True(Play.Until(() => Play.Roads.livingSegments.IndexOf(first) > 0));
        // Raises the reused segment's car-enter event by hand with a raised segment from the
        // second road; exactly one life goes, taking the count from 3 to 2.
        first.OnCarEnter.Invoke(Play.Roads.Roads[1].Segments.First(s => s.Height > 0), first);
        Assert.Equal(2, Play.Lives);
    }

    [Fact]
    public void TheLastLifeEndsTheRunSavesItAndReturnsToTheMenu()
    {
        var data = new SaveData { EnergyCrystals = 10, TotalMileage = 100 };
        var car = Play.StartRun(save: data);
        car.Invincible = true;
        // A coin is collected first so AmountOfCoin is above zero and the saved crystal total
        // below proves the run's coins were added.
        var coin = Engine.Components<Coin>().First(c => c.transform.position.z > 10);
        Play.SteerTo(coin);
        Assert.True(Play.Until(() => !coin));
        car.Invincible = false;
        car.CarStats.currentLife = 1;
        Play.SteerTo(Play.ObstacleAhead());
        Assert.True(Play.Until(() => Play.Lives == 0));
        // A further hit at zero lives leaves the count at 0 rather than going negative.
        car.CarHitSomething();
        Assert.Equal(0, Play.Lives);
        var coins = Singleton<GameManager>.Instance.AmountOfCoin;
        // Expected mileage is the saved 100 plus the whole metres driven; a car at z = 37.8 gives
        // 137.
        var mileage = 100 + (int)car.transform.position.z;

        // 1.6 s after the last life the run is saved and the game-over text shows; 2 s later the
        // menu shows the saved totals.
        Play.Run(1.6f);
        Assert.Equal(10 + coins, Play.Saved.EnergyCrystals);
        Assert.Equal(mileage, Play.Saved.TotalMileage);
        Assert.Equal("游戏结束", Play.Text("GameOver"));
        Play.Run(2);
        Assert.Equal(new[] { 10 + coins + "个", "行驶:" + mileage + "米" }, new[] { Play.Text("EnergyCrystalsText"), Play.Text("ToatalMileageText") });
    }
}
