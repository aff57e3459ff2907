using UnityEngine;

public class CarCollisionManager : MonoBehaviour
{

    private GameManager m_GameManager;


    public void Start()
    {

        m_GameManager = Singleton<GameManager>.Instance;
    }

    /// <summary>
    /// A coin pickup plays the car's coin sound and adds one to the run's coin count.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Coin")
        {

            Singleton<Car>.Instance.AudioSource.PlayOneShot(Singleton<Car>.Instance.CoinAudio);

            m_GameManager.AmountOfCoin++;
        }
    }
}
