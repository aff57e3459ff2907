/*
 * Mirrors the jetpack's fill ratio into a UI Image's fillAmount every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class JetpackFillAmount : MonoBehaviour
{
    public Image FillAmountText;

    private Jetpack m_Jetpack;

    private void Start()
    {
        m_Jetpack = FindObjectOfType<Jetpack>();

    }

    private void Update()
    {

        FillAmountText.fillAmount = m_Jetpack.m_CurrentFillRatio;

    }

}
