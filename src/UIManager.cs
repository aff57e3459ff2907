using UnityEngine;
using UnityEngine.UI;
public class UIManager : MonoBehaviour
{

    public Text CoinText, MileageText, FpsText;
    private GameManager m_GameManager;
    private Car m_Car;
   
    
    void Start()
    {
        m_GameManager = GameManager.Instance;
        m_Car=FindObjectOfType<Car>();

        InvokeRepeating("Update1", 1, 1);
        
    }
    float  m_LastFrameTime;
    int m_MinFps = int.MaxValue;
    int m_p;
    private void Update()
    {
        int player=(int)(1 / (Time.time - m_LastFrameTime));

        if (player < 10)
        {
            m_p = player;
            m_MinFps = player;
        }
        if (player < m_MinFps)
        {
             m_MinFps = player;
        }
        m_LastFrameTime = Time.time;
    }
    private void Update1()
    {
        
        MileageText.text = ((int)m_Car.transform.position.z).ToString()+"m";
        CoinText.text = m_GameManager.AmountOfCoin.ToString()+"个";
        
    }

}
