/*
 * Counts coins: touching a trigger tagged Coin plays the car's coin sound and adds one to
 * GameManager's AmountOfCoin.
 */
using UnityEngine;

public class CarCollisionManager : MonoBehaviour
{

    private GameManager m_GameManager;


    public void Start()
    {

        // The GameManager instance is cached here, so a coin touched before Start would find
        // m_GameManager still null.
        m_GameManager = GameManager.Instance;
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Coin")
        {

            Car.Instance.AudioSource.PlayOneShot(Car.Instance.CoinAudio);

            m_GameManager.AmountOfCoin++;
        }
    }
}
