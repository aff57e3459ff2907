/*
 * Serializable save records. SaveData bundles car stats and car data, crystals, total mileage and
 * objective progress. ObjectiveData stores one objective's title, Amount and Level, and CarData
 * holds the car's life, speed and level values. ObjectivesDictKey and ObjectivesDictValue are
 * plain lists, a form Unity's serializer can store, while it does not serialize the Dictionary
 * field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class SaveData 
{
    public CarStats  CarStats;
    public CarData CarData;
    public float EnergyCrystals;
    public float TotalMileage;
    public float CarLevel=1;
    /// <summary>
    /// Holds the objectives that were running; ObjectiveManager restores them by matching Title
    /// against its templates.
    /// </summary>
    public List<ObjectiveData> Objectives =new List<ObjectiveData>();
    public List<string> ObjectivesDictKey = new List<string>();
    public List<ObjectiveData> ObjectivesDictValue = new List<ObjectiveData>();
    /// <summary>
    /// ObjectiveManager looks this up by title, and its entries take precedence over the values in
    /// Objectives.
    /// </summary>
    public Dictionary<string, ObjectiveData> ObjectivesDict = new Dictionary<string, ObjectiveData>();
  
}
[System.Serializable]
public class ObjectiveData
{
    public string Title;
    public float Amount;
    public int Level;
    public ObjectiveData(string title,float amount ,int level)
    {
        Title = title;
        Amount = amount;
        Level = level;
    }
}
[System.Serializable]
public class CarData
{
    public float maxLife = 3;
    public float currentLife = 3;
    public float maxSpeed = 16;
    public float minSpeed = 6.5f;
    public float currentSpeed = 6f;
    public float maxLevel = 10;
    public float currentLevel = 1;
    public   int UpgradeLevelEnergyCrystals = 50;
    /// <summary>
    /// Copies each argument into the field of the same name, replacing the defaults declared above.
    /// </summary>
    public CarData(float maxLife,float currentLife,float maxSpeed,float minSpeed,float currentSpeed,float maxLevel,float currentLevel,int UpgradeLevelEnergyCrystals)
    {
        this.maxLife = maxLife;
        this.currentLife = currentLife;
        this.maxSpeed = maxSpeed;
        this.minSpeed = minSpeed;
        this.currentSpeed = currentSpeed;
        this.maxLevel = maxLevel;
        this.currentLevel = currentLevel;
        this.UpgradeLevelEnergyCrystals = UpgradeLevelEnergyCrystals;
    }
}
