/*
 * Tracks a cumulative distance objective across runs. The target is TotalReachMileage times Level.
 * Progress starts from the Amount restored from the save and adds the car's current z each frame.
 * The sum is written back into Amount so it can be saved, and it is reported to the Objective
 * until the target is passed.
 */
using UnityEngine;

public class ObjectiveTotalReachMileage : MonoBehaviour
{
   public float TotalReachMileage;

    private Car m_Car;
    private Objective m_Objective;
    private float m_CurrentTargetMileage;


    float distance;
    private float accumulateDistance;

    void Start()
    {
        m_Car = FindObjectOfType<Car>();
        m_Objective = GetComponent<Objective>();
        m_CurrentTargetMileage = TotalReachMileage * m_Objective.Level;
        if (string.IsNullOrEmpty(m_Objective.DescripationContentText))
        {
            m_Objective.DescripationContentText = "在游戏总共达到" + m_CurrentTargetMileage + "m ";
        }
        if (string.IsNullOrEmpty(m_Objective.TitleText))
        {
            m_Objective.TitleText = "达到" + m_CurrentTargetMileage + "m ";
        }
        accumulateDistance = m_Objective.Amount;

        Debug.Log(m_Objective.Amount);
    }

  
    void Update()
    {
        UpdateMileage();
    }
    private void UpdateMileage()
    {
        if (m_Objective.isComplete)
        {
            return;
        }
       
        // For example, 400 saved plus a z of 150 gives 550, which completes the objective against
        // a 500 target.
        distance =accumulateDistance+ m_Car.transform.position.z;
        if (distance > m_CurrentTargetMileage)
        {
            // Amount is zeroed before completion so the next saved state starts over;
            // CompleteObjetive zeroes it as well.
            m_Objective.Amount = 0;
            m_Objective.isComplete = true;
            m_Objective.CompleteObjetive(m_Objective.DescripationContentText, UpdateCounterAmount(), "");
            return;
        }
        // Amount holds the saved progress plus this run's distance, while accumulateDistance keeps
        // the value loaded in Start, so the run's distance is not counted twice.
        m_Objective.Amount = distance; 
        m_Objective.UpdateObjective(m_Objective.DescripationContentText, UpdateCounterAmount(), "");

    }

    public string UpdateCounterAmount()
    {
       
        return ((int)(distance)).ToString() + "/" + m_CurrentTargetMileage.ToString()+"m";
    }
}
