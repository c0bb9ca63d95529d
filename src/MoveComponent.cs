/*
 * Moves a RectTransform by given X and Y offsets over a given time.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveComponent : PanelComponent
{
    RectTransform rectTransform;
    public float MoveX;
    public float MoveY;
    public float Time;

    private void Awake()
    {
        // Cached in Awake, so Run depends on Awake having happened first.
        rectTransform = GetComponent<RectTransform>();
    }

    public MoveComponent Init(float moveX, float moveY, float time)
    {
        MoveX = moveX;
        MoveY = moveY;
        Time = time;
        return this;
    }

    public MoveComponent Run()
    {
        // Each nonzero axis gets its own progression, and the callback applies its second argument
        // as a translation. A zero axis starts nothing.
        if (MoveX != 0)
        {
            new ProgressionFloat(0, MoveX, Time,
                (float t, float d) => { rectTransform.Translate(d, 0, 0); }, null);
        }
        if (MoveY != 0)
        {
            new ProgressionFloat(0, MoveY, Time,
                (float t, float d) => { rectTransform.Translate(0, d, 0); }, null);
        }
        return this;
    }
}
