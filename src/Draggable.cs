using UnityEngine;

public class Draggable : MonoBehaviour
{

    public bool isDragged = false;

    public DropZone[] dropZones;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
