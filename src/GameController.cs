using UnityEngine;

public class GameController : MonoBehaviour
{
    Transform canvas, canvasOnScreen;

    void Awake()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
