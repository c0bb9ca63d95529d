/*
 * Fades a CanvasGroup's alpha between two values over a given time.
 */
using UnityEngine;

public class FadeComponent : PanelComponent
{
    CanvasGroup canvasGroup;
    public float InitialValue;
    public float FinalValue;
    public float Time;

    public FadeComponent Init(bool fadeIn, float time)
    {
        // A fade in runs from 0 to 0.75 and a fade out runs back, so the group never becomes fully
        // opaque.
        return fadeIn ? Init(0, 0.75f, time) : Init(0.75f, 0, time);
    }

    public FadeComponent Init(float initialValue, float finalValue, float time)
    {
        InitialValue = initialValue;
        FinalValue = finalValue;
        Time = time;
        return this;
    }

    public FadeComponent Run()
    {
        // Run needs a CanvasGroup on this object; the callback writes each value into its alpha.
        canvasGroup = GetComponent<CanvasGroup>();
        new ProgressionFloat(InitialValue, FinalValue, Time, EasingType.Linear,
            (float x) => { canvasGroup.alpha = x; }, null);

        return this;
    }
}
