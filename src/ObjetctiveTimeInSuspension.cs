/*
 * Tracks the total time the jetpack is in use across runs. The target is TimeInSuspension times
 * Level. The counter starts from the saved Amount and grows by frame time while
 * Jetpack.JetpackInUsed is true. It is written back into Amount each frame until it passes the
 * target, at which point the objective completes.
 */
using UnityEngine;

public class ObjetctiveTimeInSuspension : MonoBehaviour
{
    public float TimeInSuspension = 10f;

    private Car m_Car;
    private Objective m_Objective;
    private Jetpack m_Jetpack;
    private float m_CurrentTimeInSuspension;

    private float m_TargetTimeInSuspension;
    private float accumulateDistance;
    void Start()
    {
        m_Car = FindObjectOfType<Car>();
        m_Objective = GetComponent<Objective>();
        m_Jetpack = FindObjectOfType<Jetpack>();
        // The default of 10 s at Level 2 gives a 20 s target.
        m_TargetTimeInSuspension = TimeInSuspension * m_Objective.Level;
        m_CurrentTimeInSuspension = m_Objective.Amount;
       if(string.IsNullOrEmpty(m_Objective.DescripationContentText))
        {
            m_Objective.DescripationContentText = "在游戏总共达到" + m_TargetTimeInSuspension + "s ";
        }
        if (string.IsNullOrEmpty(m_Objective.TitleText))
        {
            m_Objective.TitleText = "达到" + TimeInSuspension + "m ";
        }
    }

    void Update()
    {
        UpdateSuspensionTime();
    }
    private void UpdateSuspensionTime()
    {
        if (m_Objective.isComplete)
        {
            return;
        }
        if(m_Jetpack.JetpackInUsed)
        {
            // Real frame time is accumulated, so progress depends on how long the jetpack flag
            // stays set, not on how many frames pass.
            m_CurrentTimeInSuspension += Time.deltaTime;
            Debug.Log("hhhhhhhhhhhh");
        }
  
        if (m_CurrentTimeInSuspension > m_TargetTimeInSuspension)
        {
            // Amount is reset before completion so that saved progress starts from zero
            // afterwards.
            m_Objective.Amount = 0;
            m_Objective.isComplete = true;
            m_Objective.CompleteObjetive(m_Objective.DescripationContentText, UpdateCounterAmount(), "");
            return;
        }
        m_Objective.Amount = m_CurrentTimeInSuspension;
        m_Objective.UpdateObjective(m_Objective.DescripationContentText, UpdateCounterAmount(), "");

    }

    public string UpdateCounterAmount()
    {
        // The counter truncates the seconds, for example 7/20s.
        return ((int)m_CurrentTimeInSuspension).ToString() + "/" + m_TargetTimeInSuspension.ToString() + "s";
    }
}
