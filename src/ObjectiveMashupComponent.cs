/*
 * Cycles through the keys of Pattern forever, advancing on each release of the expected key.
 */
using UnityEngine;

public class ObjectiveMashupComponent : ObjectiveComponent
{
    public string Pattern;
    public int CurrentState;

    public bool UpdateAndCheckInput()
    {
        if (Input.GetKeyUp(Pattern[CurrentState].ToString()))
        {
            // With "ab", the expected key goes a, b, a, and so on; the modulo wraps the index.
            CurrentState = (CurrentState + 1) % Pattern.Length;
            return true;
        }

        return false;
    }

    public string GetExpectedKey()
    {
        return Pattern[CurrentState].ToString();
    }
}
