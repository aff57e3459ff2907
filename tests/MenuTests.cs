using UnityEngine;
using Xunit;

public class MenuTests
{
    static string[] Menu() => new[]
    {
        Play.Text("EnergyCrystalsText"), Play.Text("ToatalMileageText"), Play.Text("CarLevelText"), Play.Text("CarLevelDescriptionText"),
    };

    static void Restart()
    {
        Engine.LoadScene("Main");
        Engine.Step();
    }

    static MainSceneHUDManager Hud => Object.FindObjectOfType<MainSceneHUDManager>();

    [Fact]
    public void MenuShowsDefaultsWithoutSaveAndSavedProgressWithOne()
    {
        Play.Start();
        Assert.Equal(new[] { "0个", "行驶:0米", "Car Level:1级", "下一级需要50个水晶" }, Menu());

        var data = SaveDateHandler.LoadGameData();
        data.EnergyCrystals = 120;
        data.TotalMileage = 345.8f;
        data.CarData.currentLevel = 3;
        SaveDateHandler.SaveGameData(data);
        Restart();
        Assert.Equal(new[] { "120个", "行驶:345米", "Car Level:3级", "下一级需要150个水晶" }, Menu());
    }

    [Fact]
    public void UpgradeNeedsMoreCrystalsThanLevelTimesFiftyAndIsSaved()
    {
        Play.Start();
        var data = SaveDateHandler.LoadGameData();
        data.EnergyCrystals = 50;
        SaveDateHandler.SaveGameData(data);
        Restart();
        Hud.UpdateLevel();
        Engine.Step();
        Assert.Equal(new[] { "50个", "行驶:0米", "Car Level:1级", "下一级需要50个水晶" }, Menu());

        data.EnergyCrystals = 51;
        SaveDateHandler.SaveGameData(data);
        Restart();
        Hud.UpdateLevel();
        Restart();
        Assert.Equal(new[] { "1个", "行驶:0米", "Car Level:2级", "下一级需要100个水晶" }, Menu());
    }

    [Fact]
    public void RightMouseButtonClearsTheSave()
    {
        Play.Start();
        var data = SaveDateHandler.LoadGameData();
        data.EnergyCrystals = 80;
        SaveDateHandler.SaveGameData(data);
        Restart();
        Engine.ClickMouse(0);
        Engine.Step();
        Restart();
        Assert.Equal("80个", Play.Text("EnergyCrystalsText"));

        Engine.ClickMouse(1);
        Engine.Step();
        Restart();
        Assert.Equal("0个", Play.Text("EnergyCrystalsText"));
    }
}
