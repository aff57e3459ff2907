/*
 * Updates a UI fill to the car's remaining life fraction on each life-loss event. For example, 2
 * of 3 lives shows 0.667.
 */
using UnityEngine;
using UnityEngine.UI;

public class LifeFillCounter : MonoBehaviour

    
{
    public Image FillAmountText;
    private Car m_Car;

    void Start()


    {

        m_Car = FindObjectOfType<Car>();
        // The fill only updates on life-loss events, so it holds its editor value until the first
        // one.
        m_Car.OnHitSomething += OnCarHitSomething;


    }


    void OnCarHitSomething()

    {

        FillAmountText.fillAmount = m_Car.CarStats.currentLife / m_Car.CarStats.maxLife;

    }

}
