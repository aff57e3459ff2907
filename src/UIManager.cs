/*
 * Shows the car's distance and coin count, refreshed once a second from Start on, and tracks frame
 * rate figures every frame.
 */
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

        InvokeRepeating("UpdateTexts", 1, 1);
        
    }
    float  m_LastFrameTime;
    int m_MinFps = int.MaxValue;
    int m_LastLowFps;
    private void Update()
    {
        // Computes the frame rate from the gap since the last Update: a 0.02 s gap gives 50, and
        // truncation makes 0.03 s give 33.
        int fps=(int)(1 / (Time.time - m_LastFrameTime));

        // Any rate under 10 records a low reading and resets the minimum to it.
        if (fps < 10)
        {
            m_LastLowFps = fps;
            m_MinFps = fps;
        }
        if (fps < m_MinFps)
        {
             m_MinFps = fps;
        }
        m_LastFrameTime = Time.time;
    }
    private void UpdateTexts()
    {
        
        MileageText.text = ((int)m_Car.transform.position.z).ToString()+"m";
        CoinText.text = m_GameManager.AmountOfCoin.ToString()+"个";
        
    }

}
