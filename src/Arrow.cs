/*
 * Pops an arrow in by growing its scale from zero to the scale it had at Awake, and hides it by
 * zeroing the scale and removing the ScaleComponent.
 */
using UnityEngine;

public class Arrow : MonoBehaviour
{
    Vector3 initialScale;

    public void Show()
    {          
        if (GetComponent<ScaleComponent>() == null)
        {
            gameObject.AddComponent<ScaleComponent>()
                .Init(Vector3.zero, initialScale, .8f)
                .Run();
        }
        else
        {
            // A ScaleComponent still attached means it is shown, so a second Show hides it.
            Hide();
        }
    }

    public void Hide()
    {
        transform.localScale = Vector3.zero;
        DestroyImmediate(GetComponent<ScaleComponent>());
    }

    void Awake()
    {
        initialScale = transform.localScale;
        transform.localScale = Vector3.zero;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
