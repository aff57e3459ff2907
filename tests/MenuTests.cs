/*
 * Checks the main menu's four progress texts against the save: each test starts from an empty
 * save, writes a SaveData through SaveDateHandler, reloads the Main scene and reads the texts
 * back.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    static string[] Menu() => new[]
    {
        Play.Text("EnergyCrystalsText"), Play.Text("ToatalMileageText"), Play.Text("CarLevelText"), Play.Text("CarLevelDescriptionText"),
    };

    /// <summary>Saves the progress, then starts the menu again.</summary>
    static void Saved(float crystals, float mileage = 0, float level = 1)
    {
        // Among the CarData arguments only the level varies between tests.
        SaveDateHandler.SaveGameData(new SaveData { EnergyCrystals = crystals, TotalMileage = mileage, CarData = new CarData(3, 3, 16, 6.5f, 6, 10, level, 50) });
        Play.OpenMenu();
    }

    static MainSceneHUDManager Hud => Object.FindObjectOfType<MainSceneHUDManager>();

    [Fact]
    public void MenuShowsDefaultsWithoutSaveAndSavedProgressWithOne()
    {
        Play.Start();
        Assert.Equal(new[] { "0个", "行驶:0米", "Car Level:1级", "下一级需要50个水晶" }, Menu());
        Saved(120, 345.8f, 3);
        // 345.8 shows as 345, truncated, and the cost of the next level is level × 50, so level 3
        // needs 150.
        Assert.Equal(new[] { "120个", "行驶:345米", "Car Level:3级", "下一级需要150个水晶" }, Menu());
    }

    [Fact]
    public void UpgradeNeedsMoreCrystalsThanLevelTimesFiftyAndIsSaved()
    {
        Play.Start();
        // With exactly 100 crystals at level 2 nothing changes; 101 pays the 100 and leaves 1 at
        // level 3, and reopening the menu shows the upgrade was saved.
        Saved(100, 0, 2);
        Hud.UpdateLevel();
        Play.OpenMenu();
        Assert.Equal(new[] { "100个", "行驶:0米", "Car Level:2级", "下一级需要100个水晶" }, Menu());

        Saved(101, 0, 2);
        Hud.UpdateLevel();
        Play.OpenMenu();
        Assert.Equal(new[] { "1个", "行驶:0米", "Car Level:3级", "下一级需要150个水晶" }, Menu());

        // At level 10 no upgrade happens, even with 1000 crystals against a cost of 500.
        Saved(1000, 0, 10);
        Hud.UpdateLevel();
        Play.OpenMenu();
        Assert.Equal(new[] { "1000个", "行驶:0米", "Car Level:10级", "下一级需要500个水晶" }, Menu());
    }

    [Fact]
    public void RightMouseButtonClearsTheSave()
    {
        Play.Start();
        Saved(80);
        // A left click leaves the save alone; a right click clears it back to the defaults.
        Engine.ClickMouse(0);
        Engine.Step();
        Play.OpenMenu();
        Assert.Equal("80个", Play.Text("EnergyCrystalsText"));

        Engine.ClickMouse(1);
        Engine.Step();
        Play.OpenMenu();
        Assert.Equal(new[] { "0个", "行驶:0米", "Car Level:1级", "下一级需要50个水晶" }, Menu());
    }
}
