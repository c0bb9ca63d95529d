/*
 * Gives the rigidbody a fixed starting velocity of 6 units per second toward negative x.
 */
using UnityEngine;

public class SimulateMovement : MonoBehaviour
{
    void Start()
    {
        GetComponent<Rigidbody>().velocity = new Vector3(-6, 0, 0);
    }

    void Update()
    {

    }
}
