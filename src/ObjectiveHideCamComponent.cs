/*
 * Treats the webcam as covered when two sampled pixels are dark enough together.
 */
using UnityEngine;

public class ObjectiveHideCamComponent : ObjectiveComponent
{
    public void Init()
    {
        
    }

    public bool CheckCam()
    {
        Color topLeft = Devices.webcam.GetPixel(Devices.webcam.width / 4, Devices.webcam.height / 4);
        Color bottomRight = Devices.webcam.GetPixel(3 * Devices.webcam.width / 4, 3 * Devices.webcam.height / 4);

        topLeft += bottomRight;

        // The two pixels are summed, so the threshold applies to their total. For example, two
        // gray pixels at 0.07 give 0.14, which counts as covered.
        var average = (topLeft.r + topLeft.g + topLeft.b) / 3;

		return average < .15f;

    }
}
