/*
 * A data asset with the car's life, speed range and level. Init refills life, and the overload
 * also sets the current speed by interpolating between minSpeed and maxSpeed by level.
 */
using UnityEngine;

[System.Serializable]
[CreateAssetMenu(fileName = "CarStats", menuName = "Car/Stats", order = 0)]
public class CarStats : ScriptableObject
{

    public float maxLife = 3f;
    public float currentLife = 3f;
    public float maxSpeed = 16f;
    public float minSpeed = 6.5f;
    public float currentSpeed = 6f;


    public float maxLevel = 10;
    public float currentLevel = 1f;

    public int UpgradeLevelEnergyCrystals = 50;



    public void Init()
    {
        this.currentLife = maxLife;
    }

    public void Init(CarStats carStats)
    {
        this.currentLevel = carStats.currentLevel;

        // The ratio and the range come from the given stats, while the base comes from this
        // asset's minSpeed. For level 5 of 10, with 16 and 6.5: 6.5 + 9.5 * 0.5 = 11.25.
        float levelRatio = this.currentLevel / carStats.maxLevel;

        float distance = carStats.maxSpeed - carStats.minSpeed;


        currentSpeed = minSpeed + (distance * levelRatio);

        this.currentLife = maxLife;
    }



}
