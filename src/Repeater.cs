/*
 * Calls action right away and then once every interval seconds on a coroutine until Cancel. Pause
 * holds the loop before the next call.
 */
using System.Collections;
using UnityEngine;

public class Repeater
{
    public delegate void Action();
    private bool cancel = false;

    public bool Paused { get; private set; }

    public Repeater(float interval, Action action)
    {
        Coroutines.Start(Start(interval, action));
    }
    IEnumerator Start(float interval, Action action)
    {
        // cancel is read only once per cycle, so a Cancel during the wait stops the loop before
        // the next call.
        while (!cancel)
        {
            while (Paused) yield return null;

            if (action != null) action();

            yield return new WaitForSeconds(interval);
        }
    }

    public void Cancel()
    {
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
