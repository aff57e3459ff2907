/*
 * Animates one objective card. Initize sets the card's texts and schedules a fade-in after a
 * delay, and CompleteObjective starts a fade-out. Update drives both from the single start time
 * m_FadeSinceTime: it slides the layout's left padding along a curve, ramps the CanvasGroup alpha,
 * and then rebuilds the layout every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectiveToast : MonoBehaviour
{
   public Text TitleText;
    public Text DescriptionText;
    public Text CounterText;

    public CanvasGroup CanvasGroup;

    public LayoutGroup LayoutGroup;
    public AnimationCurve FadeInCurve;
    public AnimationCurve FadeOutCurve;
    public float FadeInDurationTime=0.5f;
    public float FadeOutDurationTime = 2f;

    private float m_FadeSinceTime;
    private bool m_IsFadeIn;
    private bool m_IsFadeOut;

    private float m_DelayVisible;
    public void Initize(string title,string description,string counter,float delayVisible)
    {
        Canvas.ForceUpdateCanvases();
        TitleText.text = title;
        DescriptionText.text = description;
        CounterText.text = counter;
        m_DelayVisible = delayVisible;
        m_IsFadeIn = true;

        // The fade start lies in the future, so elapsed time is negative during the delay and the
        // fade-in branch already runs, with the curve input clamped to 0.
        m_FadeSinceTime = Time.time + m_DelayVisible;
    }
    public float completeDelay = 1f;
    public void CompleteObjective()
    {
        m_IsFadeOut = true;
        // Resetting the start time makes the fade-out wait completeDelay seconds, measured from
        // this call.
        m_FadeSinceTime = Time.time ;
    }

    private void Update()
    {

        float elapsedSinceTime = Time.time - m_FadeSinceTime;
        if (m_IsFadeIn && !m_IsFadeOut&& elapsedSinceTime <=FadeInDurationTime)
        {
            LayoutGroup.padding.left = (int)FadeInCurve.Evaluate(Mathf.Clamp01(elapsedSinceTime / FadeInDurationTime));

            CanvasGroup.alpha = elapsedSinceTime / FadeInDurationTime;
        }
        else if (m_IsFadeIn && elapsedSinceTime > FadeInDurationTime)
        {
            // Once the duration has passed, the card snaps to its final fade-in state, even if a
            // frame skipped past the end of the curve.
            m_IsFadeIn = false;
            LayoutGroup.padding.left = 0;

            CanvasGroup.alpha = 1f;

        }

        // The fade-out starts only after the fade-in has finished. With completeDelay 1 and
        // duration 2, alpha is 1 at 1 s, 0.5 at 2 s and 0 at 3 s.
        if (!m_IsFadeIn && m_IsFadeOut && elapsedSinceTime > completeDelay && elapsedSinceTime - completeDelay <= FadeOutDurationTime)
        {
            LayoutGroup.padding.left = (int)FadeOutCurve.Evaluate(Mathf.Clamp01((elapsedSinceTime- completeDelay) / FadeOutDurationTime));

            CanvasGroup.alpha = 1f - Mathf.Clamp01((elapsedSinceTime - completeDelay) / FadeOutDurationTime);

        }
        else if (elapsedSinceTime - completeDelay > FadeOutDurationTime && m_IsFadeOut)
        {
            m_IsFadeOut = false;

            CanvasGroup.alpha = 0f;
        }
        if (GetComponent<RectTransform>())
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(GetComponent<RectTransform>());
        }

    }
}
