/*
 * Tracks whether the pointer is over this object through the EventSystems enter and exit
 * callbacks, so other scripts can poll isOver.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class HoverableComponent : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public bool isOver = false;
    public GameObject himself;

    public void Start()
    {
        himself = this.gameObject;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        isOver = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isOver = false;
    }
}
