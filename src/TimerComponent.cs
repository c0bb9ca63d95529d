/*
 * Counts up time and reports progress against Timeout.
 */
using UnityEngine;

public class TimerComponent : MissionComponent
{
    public float Timeout;
    private float currentTime;

    public float Progression
    {
        // Rises past 1 after the timeout, and a Timeout of 0 divides by zero.
        get { return currentTime / Timeout; }
    }

    public void UpdateTimer()
    {
        // Time only advances when the owner calls this method each frame.
        currentTime += Time.deltaTime;
    }

    public bool TimerIsOver()
    {
        return Timeout - currentTime <= 0;
    }
}
