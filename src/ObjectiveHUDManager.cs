/*
 * Shows one toast per registered objective inside ObjectiveRect and keeps each toast's text in
 * step with its objective's update events. Registering subscribes to the event, creates the toast
 * and stores the pair. Unregistering unsubscribes, starts the toast's fade-out and drops the pair.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ObjectiveHUDManager : MonoBehaviour
{
    public RectTransform ObjectiveRect;
    public Dictionary<Objective, ObjectiveToast> objectiveDict = new Dictionary<Objective, ObjectiveToast>();
    public ObjectiveToast objectiveToastPrimary;
    public void RegisterObjective(Objective objective)
    {
        objective.onUpdateObjective += OnUpdateObjective;

        ObjectiveToast objectiveToast = Instantiate(objectiveToastPrimary, ObjectiveRect);
        objectiveToast.Initize(objective.TitleText, objective.DescripationContentText, "", objective.DelayDisplay);
        // Dictionary.Add throws if the same objective is registered twice.
        objectiveDict.Add(objective, objectiveToast);
        LayoutRebuilder.ForceRebuildLayoutImmediate(ObjectiveRect);
    }
    private void OnUpdateObjective(UnityActionUpdateObjective updateObjective)
    {

        if (objectiveDict.TryGetValue(updateObjective.objective, out ObjectiveToast toast))
        {
            // Unity's overloaded null check also catches a toast whose GameObject was destroyed
            // while it was still in the dictionary.
            if (toast != null)
            {
                toast.DescriptionText.text = updateObjective.DescripationContent;
                toast.CounterText.text = updateObjective.ObjectiveCounter;
            }
        }
    }
    public void UnregisterObjective(Objective objective)
    {
        objective.onUpdateObjective -= OnUpdateObjective;
        if (objectiveDict.TryGetValue(objective, out ObjectiveToast toast))
        {
            if (toast != null)
            {
                // The toast object is not destroyed here; it fades itself to zero alpha.
                toast.CompleteObjective();
                Debug.LogError("toast complete");
            }
        }

        objectiveDict.Remove(objective);

    }
   
    // Update is called once per frame
    void Update()
    {
        
    }
}
