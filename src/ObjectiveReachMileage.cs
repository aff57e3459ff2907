/*
 * Tracks a single-run distance objective on the same object as an Objective. Start picks a random
 * base distance from ReachMileages, scales it by the objective's Level and fills in an empty title
 * and description. Each frame, Update compares the car's z position with that target and reports
 * either progress or completion.
 */
using UnityEngine;

public class ObjectiveReachMileage : MonoBehaviour
{
    [HideInInspector]
    public float ReachMileage;

    private Car m_Car;
    private Objective m_Objective;

    public float[] ReachMileages;
    private float m_CurrentTargetMileage;

    void Start()
    {
        m_Car=FindObjectOfType<Car>();
        m_Objective=GetComponent<Objective>();
        // For example, bases {100, 200} at Level 3 give a target of 300 or 600.
        m_CurrentTargetMileage = ReachMileages[Random.Range(0, ReachMileages.Length)]* m_Objective.Level;
        ReachMileage = m_CurrentTargetMileage;

        if (string.IsNullOrEmpty(m_Objective.TitleText))
        {
            m_Objective.TitleText = "达到" + ReachMileage;
        }
        if (string.IsNullOrEmpty(m_Objective.DescripationContentText))
        {
            m_Objective.DescripationContentText = "达到" + ReachMileage + "m 在一场游戏中";
        }

    }

    void Update()
    {
        UpdateMileage();
    }
    private void UpdateMileage()
    {
        if(m_Objective.isComplete)
        {
            return;
        }
        if(m_Car.transform.position.z>m_CurrentTargetMileage)
        {
            m_Objective.isComplete = true;
            // No return follows, so UpdateObjective also runs in this frame; by then the HUD has
            // already unsubscribed from the event.
            m_Objective.CompleteObjetive(m_Objective.DescripationContentText,UpdateCounterAmount(),"");
        }
        m_Objective.UpdateObjective(m_Objective.DescripationContentText, UpdateCounterAmount(), "");

    }

    public string UpdateCounterAmount()
    {
        // The counter shows the truncated z position against the target, for example 123/300m.
        return ((int)m_Car.transform.position.z).ToString()+"/"+ ReachMileage.ToString()+"m";
    }
}
