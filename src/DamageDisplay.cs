/*
 * Pulses a sprite's alpha for as long as the shine is on. fadeIn and fadeOut each start a
 * 0.6-second tween whose done callback starts the other, so signal always holds the latest tween.
 */
using UnityEngine;

public class DamageDisplay : MonoBehaviour
{
    SpriteRenderer sprite;
    ProgressionFloat signal;

    void Awake()
    {
        sprite = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void startShine()
    {
        fadeIn();
    }
    public void endShine()
    {
        Utils.setSpriteAlpha(sprite, 0f);
        // This ends the loop because a cancelled ProgressionFloat returns before its done
        // callback, so the next fade is never started.
        signal.Cancel();
    }

    void fadeOut()
    {
        signal = new ProgressionFloat(1f, 0f, .6f, (x) =>
        {
            Utils.setSpriteAlpha(sprite, x);
        }, () =>
        {
            fadeIn();
        });
    }
    void fadeIn()
    {
        signal = new ProgressionFloat(0f, 1f, .6f, (x) =>
        {
            Utils.setSpriteAlpha(sprite, x);
        }, () =>
        {
            fadeOut();
        });
    }
}
