/*
 * Tracks progress through a key sequence, where each character of Pattern is a key name.
 */
using UnityEngine;

public class ObjectiveCodeComponent : ObjectiveComponent
{
    public string Pattern;
    public int CurrentState;

    public bool UpdateAndCheckInput()
    {
        // A wrong key neither resets nor advances. Once CurrentState reaches Pattern.Length,
        // indexing Pattern fails, so callers stop there.
        if (Input.GetKeyDown(Pattern[CurrentState].ToString ()))
        {
            CurrentState++;
            return true;
        }

		return false;    
    }

    public string GetExpectedKey()
    {
        return Pattern[CurrentState].ToString();
    }
}
