/*
 * Shakes the main camera for 0.3 seconds through a ProgressionFloat tween, jittering its position
 * each step and re-centring x and y when done.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    void Start()
    {

    }

    public void Shake()
    {
        // The orthographic size eases from 4 to 5 and stays at 5 afterwards; only the position is
        // reset.
        new ProgressionFloat(4f, 5f, .3f, x =>
        {
            Camera.main.orthographicSize = x;
            var pos = UnityEngine.Random.insideUnitSphere / 3f;
            pos.z = Camera.main.transform.position.z;
            Camera.main.transform.position = pos;
        }, () => Camera.main.transform.position = new Vector3(0, 0, Camera.main.transform.position.z));
    }

    void Update()
    {

    }
}
