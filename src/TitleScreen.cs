/*
 * Holds the title until the first key press, then slides it off, starts the main theme and
 * launches the ship. The static Screen lets other scripts check IsShown.
 */
using UnityEngine;

public class TitleScreen : MonoBehaviour
{
    public static TitleScreen Screen;
    public bool IsShown = true;
    private Spaceship spaceShip;

    void Awake()
    {
        Screen = GameObject.Find("Canvas/TitleScreen").GetComponent<TitleScreen>();
        spaceShip = GameObject.Find("Spaceship").GetComponent<Spaceship>();
    }

    void Update()
    {
        if (!IsShown)
            return;
        if (Input.anyKeyDown)
        {
            // Cleared at once, so later key presses skip this block.
            IsShown = false;
            var pos = transform.position;

            new ProgressionFloat(0.0f, -1000.0f, 4f, x => transform.position = new Vector3(x, pos.y, pos.z), null);
            Sounds.MainTheme.Play();
            spaceShip.Launch();
        }   
    }
}
