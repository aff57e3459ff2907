/*
 * Decides which objectives run at the start of a session. Start takes the SaveData held by
 * GameManager and re-creates every template in Objectives whose title matches a saved running
 * objective, restoring its Amount and Level. It then tops the running list up to two with
 * templates chosen at random. Pressing S writes the running list, the car and the GameManager
 * through SaveDateHandler. RegisterObjective and UnregisterObjective have empty bodies, so
 * ObjectivesInRunning is filled only during spawning.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectiveManager : MonoBehaviour
{

    public List<Objective> Objectives;
    public List<Objective> ObjectivesInRunning = new List<Objective>();
    public List<Objective> ObjectivesPrevious = new List<Objective>();
    private GameManager m_GameManager;
    private void Start()
    {
        m_GameManager = FindObjectOfType<GameManager>();
        if (m_GameManager.GameData != null)
        {
            SpawnObjectives(m_GameManager.GameData);
        }
    }

    private void SpawnObjectives(SaveData data)
    {
        if (m_GameManager.GameData != null)
        {
            // Load the last objectives
            
            for (int i = 0; i < data.Objectives.Count; i++)
            {
                // Matching is by TitleText, so every template with that title is instantiated for
                // the one saved entry.
                for (int j = 0; j < Objectives.Count; j++)
                {
                    if (Objectives[j].TitleText == data.Objectives[i].Title)
                    {
                        Objective newobjective = Object.Instantiate(Objectives[j]);

                        // Per-title progress in ObjectivesDict takes precedence; the values stored
                        // in the Objectives list are used only when the dictionary has no entry
                        // for that title.
                        data.ObjectivesDict.TryGetValue(Objectives[j].TitleText,out ObjectiveData objectiveData);
                        if(objectiveData!=null)
                        {
                            newobjective.Amount = objectiveData.Amount;
                            newobjective.Level = objectiveData.Level;
                        }
                        else
                        {
                            newobjective.Amount = data.Objectives[i].Amount;
                            newobjective.Level = data.Objectives[i].Level;
                        }
                        
                        ObjectivesInRunning.Add(newobjective);
                    }
                  
                 
                }

            }
        }
        // There are at most two passes. With one objective restored, one new one is spawned; with
        // none restored, two are spawned; with two or more, nothing is added.
        for (int i = 0; i < 2; i++)
        {
            if (ObjectivesInRunning.Count < 2)
            {
                Objective newobjective = SpawnNewObjective();
                // A freshly spawned objective still inherits earlier progress when its title is
                // present in the saved dictionary.
                if (data.ObjectivesDict.ContainsKey(newobjective.TitleText))
                {
                    ObjectiveData objectiveData = data.ObjectivesDict[newobjective.TitleText];
                    newobjective.Amount = objectiveData.Amount;
                    newobjective.Level = objectiveData.Level;

                    Debug.LogWarning("ObjectivesInRunning" + ObjectivesInRunning.Count + "-" + newobjective.Level);
                }
                Debug.LogError(newobjective.Level);

               
                ObjectivesInRunning.Add(newobjective);
            }
            else
            {
                break;
            }
        }
       
    }
    public void RegisterObjective(Objective objective)
    {

    }
    public void UnregisterObjective(Objective objective)
    {
     
    }
   
    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.S))
        {
            SaveData();
            Debug.Log("Save Count" + ObjectivesInRunning.Count);
        }
    }

    /// <summary>
    /// Starts from a random template and, while that template's title is already running, steps to
    /// the next index, wrapping around. The outer loop allows at most Objectives.Count steps. For
    /// example, with templates A, B and C, A running and A picked, it moves on to B. If every title
    /// is running, a running one can still be returned.
    /// </summary>
    public Objective SpawnNewObjective()
    {
        Objective objectiveSeleted = null;

        objectiveSeleted = (Objectives[Random.Range(0, Objectives.Count)]);
        for (int j = 0; j < Objectives.Count; j++)
        {
            bool canSeleted = false;
            for (int i = 0; i < ObjectivesInRunning.Count; i++)
            {
                if (ObjectivesInRunning[i].TitleText == objectiveSeleted.TitleText)
                {

                    // IndexOf returns the first list position holding this exact template
                    // reference.
                    objectiveSeleted = Objectives[(Objectives.IndexOf(objectiveSeleted) + 1) % Objectives.Count];
                    canSeleted = true;
                    break;
                }
                
            }
            if (canSeleted == false)
            {
                break;
            }
        }
        // The template is cloned, and the clone starts at Amount 0 and Level 1; callers overwrite
        // these values when saved progress exists.
        objectiveSeleted = Object.Instantiate(objectiveSeleted);
        objectiveSeleted.Amount = 0;
        objectiveSeleted.Level = 1;
        return objectiveSeleted;
    }
    public void SaveData()
    {
        Car car = FindObjectOfType<Car>();
        Debug.Log("Count" + ObjectivesInRunning.Count);
        SaveDateHandler.SaveGameData(ObjectivesInRunning, car,GameManager.Instance);
    }
}
