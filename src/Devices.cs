/*
 * At Awake, starts a screen-sized webcam and flags whether a gamepad is present, sharing both
 * through static fields. It logs a warning for each one that is missing.
 */
using UnityEngine;

public class Devices : MonoBehaviour
{
    public static WebCamTexture webcam;
    public static bool gamepadDetected = false;

    void Awake()
    {
        webcam = new WebCamTexture(Screen.width, Screen.height);
        webcam.Play();

		string[] devices = Input.GetJoystickNames();
		foreach (string device in devices)
		{
			// Any joystick name except the virtual joystick's counts as a real gamepad.
			if (device != "vJoy - Virtual Joystick")
			{
				gamepadDetected = true;
			}
		}

        if (webcam.isPlaying == false)
        {
            Debug.Log("Attention: Webcam inactive, certains jeux seront inaccessibles.");
        }

        if (gamepadDetected == false)
        {
            Debug.Log("Attention: Manette inactive, certains jeux seront inaccessibles.");
        }
    }

    void OnApplicationQuit()
    {
        webcam.Stop();
    }
}
