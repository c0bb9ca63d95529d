/*
 * Lets the player wipe away oil splashes by dragging the mouse over them, and removes the whole
 * event once they are nearly clear.
 */
using UnityEngine;

public class OilSplashEvent : MonoBehaviour
{
    HoverableComponent[] oilSplashes;

    void Start()
    {
        // The child splashes are gathered once, so splashes added later are not tracked.
        oilSplashes = GetComponentsInChildren<HoverableComponent>();
    }

    void Update()
    {
        float alpha = 0;

        foreach (HoverableComponent oilSplash in oilSplashes)
        {
            if (oilSplash.isOver && Input.GetMouseButton(0))
            {
				float movement = Mathf.Abs(Input.GetAxis("Mouse X")) + Mathf.Abs(Input.GetAxis("Mouse Y"));
                // The clamp caps the fade at 0.05 per frame. For example, a movement of 0.3 lowers
                // alpha by 0.03.
                movement = Mathf.Clamp(movement, 0, 0.5f);
                var currentAlpha = oilSplash.himself.GetComponent<CanvasRenderer>().GetAlpha() - movement / 10;
                currentAlpha = Mathf.Clamp01(currentAlpha);
                oilSplash.himself.GetComponent<CanvasRenderer>().SetAlpha(currentAlpha);            
            }

            alpha += oilSplash.himself.GetComponent<CanvasRenderer>().GetAlpha();
        }

        // Compared against the sum of all the splash alphas, so every splash has to be almost
        // gone.
        if(alpha <= 0.05f)
        {
            Destroy(gameObject);
        }
    }
}
