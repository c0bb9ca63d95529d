/*
 * Measures stick rotation per call as the change in angle from straight up, divided by 60.
 */
using UnityEngine;

public class ObjectiveStickComponent : ObjectiveComponent
{
    float lastStickAngle;
    bool isActive;

	public float UpdateAndCheckInput(RectTransform stickTransform)
    {
        Vector2 stickCurrentDirection =
            new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
        stickCurrentDirection.Normalize();

        if (stickCurrentDirection == new Vector2(0, 0))
        {
            isActive = false;
            return 0;
        }

        // Vector2.Angle is unsigned, so it ranges over 0..180 and mirrored left and right
        // positions give the same angle.
        float stickCurrentAngle = UnityEngine.Vector2.Angle(new Vector2(0, 1), stickCurrentDirection);
        if (isActive)
        {
            var result = Mathf.Abs(stickCurrentAngle - lastStickAngle);
            lastStickAngle = stickCurrentAngle;
            // For example, moving from 30 to 90 degrees returns 1.
            return result / 60;
        }
        else
        {
            // The first reading after a neutral stick only records the angle, so no jump is
            // counted from the old position.
            isActive = true;
            lastStickAngle = stickCurrentAngle;
            return 0;
        }
    }
}
