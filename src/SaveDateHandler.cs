/*
 * Keeps game progress as one JSON string under a single PlayerPrefs key and rebuilds it on load.
 * The save overloads merge runtime objectives into GameManager.Instance.GameData, so GameManager
 * must already exist. Completed objectives go into a key list, a value list and a dictionary.
 * Incomplete ones go into Objectives, with duplicate titles removed. JsonUtility does not
 * serialize dictionaries, so the dictionary is stored through the two parallel lists. LoadGameData
 * rebuilds the dictionary from those lists and builds a fresh CarStats from the stored CarData.
 */
using System.Collections.Generic;
using UnityEngine;

public static class SaveDateHandler
{
    /// <summary>
    /// The same key is used by every save and by the load, so each save overwrites the previous
    /// one.
    /// </summary>
    private const string  GameDataName= "GameData";
    public static void SaveGameData(SaveData data)
    {
        var json = JsonUtility.ToJson(data);
        PlayerPrefs.SetString(GameDataName, json);

            Debug.Log(data.CarLevel);
    }
    /// <summary>
    /// The car stats and crystal count passed in replace the stored ones rather than being added to
    /// them.
    /// </summary>
    public static void SaveGameData(List<Objective> objectives, CarStats carStats, SaveData data)
    {
        // Objectives is rebuilt on every save from incomplete objectives only; completed ones
        // persist through the dictionary lists, which are never cleared here.
        GameManager.Instance.GameData.Objectives.Clear();
        for (int i = 0; i < objectives.Count; i++)
        {
            //更新
            if (objectives[i].isComplete)
            {
                // Without this check, Dictionary.Add would throw on a title that was already
                // completed in an earlier save.
                if (!GameManager.Instance.GameData.ObjectivesDict.ContainsKey(objectives[i].TitleText))
                {
                    GameManager.Instance.GameData.ObjectivesDictKey.Add
                        (
                        objectives[i].TitleText
                        );
                    // The list entry and the dictionary entry are separate ObjectiveData
                    // instances; the list entry is the one serialized.
                    GameManager.Instance.GameData.ObjectivesDictValue.Add
                      (
                      new ObjectiveData(objectives[i].TitleText, objectives[i].Amount, objectives[i].Level)
                      );
                    GameManager.Instance.GameData.ObjectivesDict.Add
                        (
                        objectives[i].TitleText,
                        new ObjectiveData(objectives[i].TitleText, objectives[i].Amount, objectives[i].Level)
                        );
                    
                }
                // Refreshes the saved Level of an already completed objective by a linear search
                // on title; only the first match is changed.
                for (int k = 0; k < GameManager.Instance.GameData.ObjectivesDictValue.Count; k++)
                {

                    if (GameManager.Instance.GameData.ObjectivesDictValue[k].Title == objectives[i].TitleText)
                    {
                        GameManager.Instance.GameData.ObjectivesDictValue[k].Level = objectives[i].Level;
                        break;
                    }
                }
            }
            else
            {
                // A linear scan keeps titles unique in Objectives; if the input holds titles A, A,
                // only the first A's Amount and Level are kept.
                bool canBeAdd = true;
                for (int j = 0; j < GameManager.Instance.GameData.Objectives.Count; j++)
                {
                    if (GameManager.Instance.GameData.Objectives[j].Title == objectives[i].TitleText)
                    {
                        canBeAdd = false;
                        break;
                    }
                }
                if (canBeAdd)
                {
                    GameManager.Instance.GameData.Objectives.Add(new ObjectiveData(objectives[i].TitleText, objectives[i].Amount, objectives[i].Level));
                }
            }
        }
        GameManager.Instance.GameData.CarStats = carStats;
        GameManager.Instance.GameData.EnergyCrystals = data.EnergyCrystals;
        
        
        // GameData is serialized once; the parsed copy below only feeds log output.
        var json = JsonUtility.ToJson(GameManager.Instance.GameData);
        SaveData saveData = JsonUtility.FromJson<SaveData>(json);
        Debug.LogWarning(json);
        for (int i = 0; i < saveData.Objectives.Count; i++)
        {
        }
        Debug.LogWarning("car:" + saveData.CarStats.currentLevel);
        PlayerPrefs.SetString(GameDataName, json);
    }
    /// <summary>
    /// Runs the same objective merge, then adds this run's results to the stored totals instead of
    /// replacing them.
    /// </summary>
    public static void SaveGameData(List<Objective> objectives, Car car, GameManager gameManager)
    {
        CarStats carStats = car.CarStats;
        GameManager.Instance.GameData.Objectives.Clear();
        for (int i = 0; i < objectives.Count; i++)
        {
            //更新
            if (objectives[i].isComplete)
            {
                if (!GameManager.Instance.GameData.ObjectivesDict.ContainsKey(objectives[i].TitleText))
                {
                    GameManager.Instance.GameData.ObjectivesDictKey.Add
                        (
                        objectives[i].TitleText
                        );
                    GameManager.Instance.GameData.ObjectivesDictValue.Add
                      (
                      new ObjectiveData(objectives[i].TitleText, objectives[i].Amount, objectives[i].Level)
                      );
                    GameManager.Instance.GameData.ObjectivesDict.Add
                        (
                        objectives[i].TitleText,
                        new ObjectiveData(objectives[i].TitleText, objectives[i].Amount, objectives[i].Level)
                        );
                    
                }
                for (int k = 0; k < GameManager.Instance.GameData.ObjectivesDictValue.Count; k++)
                {

                    if (GameManager.Instance.GameData.ObjectivesDictValue[k].Title == objectives[i].TitleText)
                    {
                        GameManager.Instance.GameData.ObjectivesDictValue[k].Level = objectives[i].Level;
                        break;
                    }
                }
               
            }
            else
            {
                bool canBeAdd = true;
                for (int j = 0; j < GameManager.Instance.GameData.Objectives.Count; j++)
                {
                    if (GameManager.Instance.GameData.Objectives[j].Title == objectives[i].TitleText)
                    {
                        canBeAdd = false;
                        break;
                    }
                }
                if (canBeAdd)
                {
                    GameManager.Instance.GameData.Objectives.Add(new ObjectiveData(objectives[i].TitleText, objectives[i].Amount, objectives[i].Level));
                }
            }
        }
        // Accumulates, for example 100 stored crystals plus 25 coins gives 125.
        GameManager.Instance.GameData.EnergyCrystals += gameManager.AmountOfCoin;
        // The cast truncates toward zero, so a car at z = 123.9 adds 123 to the mileage.
        GameManager.Instance.GameData.TotalMileage += (int)car.transform.position.z;

        var json = JsonUtility.ToJson(GameManager.Instance.GameData);
        SaveData saveData = JsonUtility.FromJson<SaveData>(json);
        
        Debug.LogWarning(json);
        for (int i = 0; i < saveData.Objectives.Count; i++)
        {
            Debug.LogWarning("objctives length" + saveData.Objectives.Count + saveData.Objectives[i].Title + "car:" + saveData.CarStats.currentLevel);
        }
        Debug.LogWarning("car:"+saveData.CarStats.currentLevel);
        PlayerPrefs.SetString(GameDataName, json);
    }
    /// <summary>
    /// Always returns a usable SaveData, with defaults when nothing was parsed.
    /// </summary>
    public static SaveData LoadGameData()
    {
        var data = PlayerPrefs.GetString(GameDataName);
        SaveData saveData = JsonUtility.FromJson<SaveData>(data);
        // Starts a new save with zero crystals and zero mileage, car level 1 and empty objective
        // lists.
        if(saveData==null)
            {
            Debug.Log("data is null ");
            saveData = new SaveData();
            saveData.EnergyCrystals = 0;
            saveData.Objectives = new List<ObjectiveData>();
            saveData.ObjectivesDictKey = new List<string>();
            saveData.ObjectivesDictValue = new List<ObjectiveData>();
            saveData.TotalMileage = 0;
            saveData.CarLevel = 1;
            saveData.CarData = new CarData(3, 3, 16, 6.5f, 6, 10, 1, 50);
        }
       
        // The dictionary is always rebuilt here because it is not carried in the JSON.
        saveData.ObjectivesDict = new Dictionary<string, ObjectiveData>();
        if (saveData != null)
        {
            // Keys and values are paired by index, so both lists must stay the same length; a
            // duplicate key makes Add throw.
            for (int i = 0; i < saveData.ObjectivesDictKey.Count; i++)
            {
                saveData.ObjectivesDict.Add(saveData.ObjectivesDictKey[i], saveData.ObjectivesDictValue[i]);
            }
        }
        // Guarantees that car data exists before its fields are copied below.
        if (saveData.CarData == null)
            saveData.CarData = new CarData(3, 3, 16, 6.5f, 6, 10, 1, 50);
        // CarStats is always created anew from the eight CarData values, so any CarStats in the
        // JSON is ignored.
        saveData.CarStats =ScriptableObject.CreateInstance<CarStats>();
        saveData.CarStats.currentLevel = saveData.CarData.currentLevel;
        saveData.CarStats.maxLevel = saveData.CarData.maxLevel;
        saveData.CarStats.maxLife = saveData.CarData.maxLife;
        saveData.CarStats.currentLife = saveData.CarData.currentLife;
        saveData.CarStats.minSpeed = saveData.CarData.minSpeed;
        saveData.CarStats.maxSpeed = saveData.CarData.maxSpeed;
        saveData.CarStats.currentSpeed = saveData.CarData.currentSpeed;
        saveData.CarStats.UpgradeLevelEnergyCrystals = saveData.CarData.UpgradeLevelEnergyCrystals;
        return saveData;
   }

}
