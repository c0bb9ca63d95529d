/*
 * Eases a float from valBefore to valAfter over time seconds on a coroutine started at
 * construction. Each frame it calls an updater with the value, or with the value and its change
 * since the last frame. It then forces the exact end value, calls done, and after an optional
 * resetDelay plays back once. Cancel, Pause and Unpause act on the running coroutine through
 * shared fields, and a game over ends every tween. ProgressionFloat2 is a static variant without
 * cancel, pause or game-over checks.
 */
using System.Collections;
using UnityEngine;

public class ProgressionFloat
{
    public delegate void Updated(float v);
    public delegate void Updated2(float v, float d);
    public delegate void Done();

    private bool cancel = false;

    public bool Paused { get; private set; }

    /// <summary>
    /// All eight constructors forward to Start. They differ in easing (Sine by default),
    /// resetDelay, and whether the updater also gets the per-frame change.
    /// </summary>
    public ProgressionFloat(float valBefore, float valAfter, float time, Updated updated, Done done = null)
    {
        Coroutines.Start(Start(valBefore, valAfter, time, null, EasingType.Sine, updated, null, done));
    }

    public ProgressionFloat(float valBefore, float valAfter, float time, EasingType easingType, Updated updated, Done done = null)
    {
        Coroutines.Start(Start(valBefore, valAfter, time, null, easingType, updated, null, done));
    }

    public ProgressionFloat(float valBefore, float valAfter, float time, float? resetDelay, Updated updated, Done done = null)
    {
        Coroutines.Start(Start(valBefore, valAfter, time, resetDelay, EasingType.Sine, updated, null, done));
    }

    public ProgressionFloat(float valBefore, float valAfter, float time, float? resetDelay, EasingType easingType, Updated updated, Done done = null)
    {
        Coroutines.Start(Start(valBefore, valAfter, time, resetDelay, easingType, updated, null, done));
    }

    public ProgressionFloat(float valBefore, float valAfter, float time, Updated2 updatedWithDelta, Done done = null)
    {
        Coroutines.Start(Start(valBefore, valAfter, time, null, EasingType.Sine, null, updatedWithDelta, done));
    }

    public ProgressionFloat(float valBefore, float valAfter, float time, EasingType easingType, Updated2 updatedWithDelta, Done done = null)
    {
        Coroutines.Start(Start(valBefore, valAfter, time, null, easingType, null, updatedWithDelta, done));
    }

    public ProgressionFloat(float valBefore, float valAfter, float time, float? resetDelay, Updated2 updatedWithDelta, Done done = null)
    {
        Coroutines.Start(Start(valBefore, valAfter, time, resetDelay, EasingType.Sine, null, updatedWithDelta, done));
    }

    public ProgressionFloat(float valBefore, float valAfter, float time, float? resetDelay, EasingType easingType, Updated2 updatedWithDelta, Done done = null)
    {
        Coroutines.Start(Start(valBefore, valAfter, time, resetDelay, easingType, null, updatedWithDelta, done));
    }

    IEnumerator Start(float valBefore, float valAfter, float time, float? resetDelay, EasingType easingType, Updated updated, Updated2 updatedWithDelta, Done done)
    {
        var progress = 0f;
        {
            // Progress advances by frame time times rate: a 0.5-second tween has a rate of 2, so
            // at 60 frames a second it takes about 30 steps.
            var rate = 1f / time;
            {
                var valCurrent = valBefore;
                {
                    float[] pts = new float[2] { valBefore, valAfter };
                    {
                        // Looked up once per tween. Without a Canvas/Progression object in the
                        // scene, Find returns null and this line throws.
                        var progression = GameObject.Find("Canvas/Progression").GetComponent<Progression>();
                        {
                            while (progress < 1f)
                            {
                                // Checked before each step. Cancel or game over ends the tween
                                // with no final value and no done callback, which also stops any
                                // chain built on done callbacks.
                                if (cancel || progression.IsGameOver)
                                {
                                    yield break;
                                }

                                // While paused, frames pass but progress does not advance, and
                                // cancel is not read until the pause ends.
                                while (Paused)
                                {
                                    yield return null;
                                }

                                var valPrevious = valCurrent;
                                // Samples the progress reached before this frame's advance, so the
                                // first step samples progress 0.
                                valCurrent = Spline.ScalarInterp(pts, progress, easingType, true, true);
                                progress += Time.deltaTime * rate;

                                if (updated != null) updated(valCurrent);
                                // The change is measured against the previous sample; on the first
                                // step, that sample is valBefore.
                                if (updatedWithDelta != null) updatedWithDelta(valCurrent, valCurrent - valPrevious);

                                yield return null;
                            }

                            // A tween cancelled on its last frame stops too, without its end value or done.
                            if (cancel)
                                yield break;

                            {
                                // The loop's last sample had progress below 1, so the exact
                                // valAfter is delivered here. For example, a last sample at 0.98
                                // is followed by this final step.
                                var valPrevious = valCurrent;
                                valCurrent = valAfter;

                                if (updated != null) updated(valCurrent);
                                if (updatedWithDelta != null) updatedWithDelta(valCurrent, valCurrent - valPrevious);
                            }
                        }
                    }
                }
            }
        }

        // Runs only when the tween reaches its end, after the final value.
        if (done != null) done();

        if (resetDelay != null)
        {
            yield return new WaitForSeconds((float)resetDelay);
            // The return trip reuses this instance's cancel and Paused fields, passes no done and
            // no reset delay, so the value bounces back only once.
            Coroutines.Start(Start(valAfter, valBefore, time, null, easingType, updated, updatedWithDelta, null));
        }
    }

    public void Cancel()
    {
        // Only sets the flag; the coroutine sees it at its next check.
        cancel = true;
    }

    public void Pause()
    {
        Paused = true;
    }

    public void Unpause()
    {
        Paused = false;
    }
}

/// <summary>
/// Runs a tween without an instance, so nothing can cancel or pause it, and it ignores game over.
/// </summary>
public static class ProgressionFloat2
{
    public delegate void Updated(float v);
    public delegate void Done();

    public static void Start()
    {
        Debug.Log("STARTING");
        // Logs STARTING, runs 0 to 10 over 20 seconds with no updater, then logs DONE!.
        Coroutines.Start( _Start(0f, 10f, 20f, null, EasingType.Sine, null, (() => { Debug.Log("DONE!"); })) );
    }

    static IEnumerator _Start(float valBefore, float valAfter, float time, float? resetDelay, EasingType easingType, Updated updated, Done done)
    {
        var progress = 0f;
        {
            var rate = 1f / time;
            {
                float[] pts = new float[2] { valBefore, valAfter };
                {
                    while (progress < 1f)
                    {
                        // As in ProgressionFloat, the value is sampled before the progress
                        // advances.
                        var valCurrent = Spline.ScalarInterp(pts, progress, easingType, true, true);
                        progress += Time.deltaTime * rate;

                        if (updated != null) updated(valCurrent);
                        yield return null;
                    }

                    {
                        var valCurrent = valAfter;
                        if (updated != null) updated(valCurrent);
                    }
                }
            }
        }

        if (done != null) done();

        if (resetDelay != null)
        {
            yield return new WaitForSeconds((float)resetDelay);
            // Plays back once, with no done callback.
            Coroutines.Start(_Start(valAfter, valBefore, time, null, easingType, updated, null));
        }
    }
}
