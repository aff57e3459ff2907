/*
 * Holds one objective's shared state (title, description, progress Amount and Level) and relays
 * its progress to listeners. On Start it registers with the scene's ObjectiveHUDManager and
 * ObjectiveManager. Tracker components on the same object call UpdateObjective each frame and call
 * CompleteObjetive once the goal is met. CompleteObjetive fires the same event, advances Level,
 * resets Amount and unregisters from both managers.
 */
using UnityEngine;
using UnityEngine.Events;
[System.Serializable]
public class Objective : MonoBehaviour
{
    
    public string TitleText;
    public string DescripationContentText;
    public float DelayDisplay;
    [HideInInspector]
    public float Amount;
    [HideInInspector]
    public int Level=1;
    public int MaxLevel = 10;
    public bool isComplete { get; set; }

    /// <summary>
    /// ObjectiveHUDManager.RegisterObjective subscribes to this event, and both progress updates
    /// and the completion message arrive through it.
    /// </summary>
    public UnityAction<UnityActionUpdateObjective> onUpdateObjective;

    private ObjectiveHUDManager m_ObjectiveHUDManager;
    private ObjectiveManager m_ObjectiveManager;
    private void Start()
    {

        m_ObjectiveHUDManager = FindObjectOfType<ObjectiveHUDManager>();
        m_ObjectiveHUDManager.RegisterObjective(this);
        m_ObjectiveManager = FindObjectOfType<ObjectiveManager>();
        m_ObjectiveManager.RegisterObjective(this);
    }
    public void UpdateObjective(string descriptionText, string counterText, string notificationText)
    {
        onUpdateObjective?.Invoke(new UnityActionUpdateObjective(this, descriptionText, counterText, isComplete, notificationText));
    }
    public void CompleteObjetive(string descriptionText, string counterText, string notificationText)
    {
        onUpdateObjective?.Invoke(new UnityActionUpdateObjective(this, descriptionText, counterText, isComplete, notificationText));
        // The event is invoked before the unregistering below, so the HUD still receives the final
        // counter text.
        Level++;
        Amount = 0;
        m_ObjectiveManager.UnregisterObjective(this);
        m_ObjectiveHUDManager.UnregisterObjective(this);
    }
}
/// <summary>
/// This is the event payload; the constructor fills every field except Title, which stays null.
/// </summary>
public class UnityActionUpdateObjective
{
    public Objective objective;
    public string Title;
    public string DescripationContent;
    public string ObjectiveCounter;
    public bool isComplete;
    public string notification;
  
    public UnityActionUpdateObjective(Objective objective,string description,string counter,bool isComplete,string notification)
    {
        this.objective = objective;
        DescripationContent = description;
        ObjectiveCounter = counter;
        this.isComplete = isComplete;
        this.notification = notification;
    }
}
