/*
 * Drives the main-scene HUD. Start loads the saved game once, and Update then rewrites the
 * crystal, mileage, car level and next-level cost texts from that SaveData every frame.
 * UpdateLevel checks the crystal balance against the upgrade cost, raises the level through
 * AddLevel, refreshes the texts, deducts the cost and writes the save back. PlayGame switches to
 * the scene named "Mobile".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class MainSceneHUDManager : MonoBehaviour
{
    public Text CarLevelText;
    public Text EnergyCrystalsText;
    public Text ToatalMileageText;
    public Text CarLevelDescriptionText;
    public SaveData GameData;
    void Start()
    {
        // GameData is read from storage here, and every other method dereferences it, so they
        // depend on Start having run first.
        GameData = SaveDateHandler.LoadGameData();
        if(GameData.CarStats==null)
        {
            GameData.CarStats = ScriptableObject.CreateInstance<CarStats>();
            Debug.LogError("GameData is null ");
        }
    }
    void Update()
    {
        // Pressing the right mouse button clears every PlayerPrefs entry.
        if(Input.GetMouseButtonDown(1))
        {
            PlayerPrefs.DeleteAll();
        }
        UpdateUI();
    }
    public void UpdateUI()
    {
        EnergyCrystalsText.text = GameData.EnergyCrystals.ToString()+"个";
       ToatalMileageText.text ="行驶:"+ ((int)(GameData.TotalMileage)).ToString()+"米" ;
        if(GameData==null)
        {
                Debug.Log("gameData is null ");

        }
        if(GameData.CarStats==null)
        {
            GameData.CarStats = new CarStats();
            Debug.Log("Car Stats is null ");
        }
        CarLevelText.text = "Car Level:" + GameData.CarStats.currentLevel.ToString() + "级";

        // The cost grows linearly with level: at level 3 with 50 crystals per level, the next
        // upgrade needs 150.
        float needGetEnergyCrystals = GameData.CarStats.currentLevel * GameData.CarStats.UpgradeLevelEnergyCrystals;
        CarLevelDescriptionText.text = "下一级需要" + ((int)needGetEnergyCrystals).ToString() + "个水晶";
    }
    public void AddLevel()
    {
        // The level is clamped to [1, maxLevel] and copied into CarData so both saved objects hold
        // the same level.
        GameData.CarStats.currentLevel = Mathf.Clamp(GameData.CarStats.currentLevel + 1, 1, GameData.CarStats.maxLevel);
        GameData.CarData.currentLevel = Mathf.Clamp(GameData.CarStats.currentLevel,1,GameData.CarStats.maxLevel);
    }
    public void UpdateLevel()
    {
        float needGetEnergyCrystals = GameData.CarStats.UpgradeLevelEnergyCrystals * GameData.CarStats.currentLevel;
        // The comparison is strict, so holding exactly 150 crystals is not enough for a level-3
        // upgrade.
        if (GameData.EnergyCrystals > needGetEnergyCrystals && GameData.CarStats.currentLevel < GameData.CarStats.maxLevel)
        {
            AddLevel();
            UpdateUI();
            // The cost is deducted after UpdateUI, so the crystal text shows the old balance until
            // the next frame's Update refreshes it.
            GameData.EnergyCrystals -= needGetEnergyCrystals;
            SaveDateHandler.SaveGameData(GameData);
        }
    }
    public void PlayGame()
    {
        SceneManager.LoadScene("Mobile");
    }
}
