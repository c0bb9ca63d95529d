/*
 * Scales the object vertically between two heights over a given time.
 */
using UnityEngine;

public class SlideFromTopComponent : PanelComponent
{
    public float InitialValue;
    public float FinalValue;
    public float Time;

    public SlideFromTopComponent Init(bool slideDown, float time)
    {
        // Sliding down grows the height from 0 to 1, and sliding up shrinks it back.
        return slideDown ? Init(0, 1, time) : Init(1, 0, time);
    }

    public SlideFromTopComponent Init(float initialValue, float finalValue, float time)
    {
        InitialValue = initialValue;
        FinalValue = finalValue;
        Time = time;
        return this;
    }

    public SlideFromTopComponent Run()
    {
        new ProgressionFloat(InitialValue, FinalValue, Time,
                             (float x) => { transform.localScale = new Vector3(1, x, 1); }, null);

        return this;
    }
}
