/*
 * Animates the ship. While the title screen is hidden, each frame places it at a random point near
 * the origin and picks random reactor frames from three sprites. Launch tweens x from 6 to 0 and
 * the scale from 0.3 to 0.8 over 2 seconds, and plays the ship's audio.
 */
using UnityEngine;

public class Spaceship : MonoBehaviour
{
    SpriteRenderer reactorLeft, reactorRight;
    public AudioSource AudioSource;
    Sprite[] sprites = new Sprite[3];

    void Awake()
    {
        reactorLeft = transform.Find("ReactorLeft").GetComponent<SpriteRenderer>();
        reactorRight = transform.Find("ReactorRight").GetComponent<SpriteRenderer>();
        sprites[0] = Resources.Load<Sprite>("Images/EpicSpaceship/Reactor01");
        sprites[1] = Resources.Load<Sprite>("Images/EpicSpaceship/Reactor02");
        sprites[2] = Resources.Load<Sprite>("Images/EpicSpaceship/Reactor03");
        AudioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (TitleScreen.Screen.IsShown) return;

        var pos = UnityEngine.Random.insideUnitCircle / 20f;
        // Sets an absolute position, not an offset, so the ship stays within 0.05 units of the
        // origin with z at 0.
        transform.position = pos;

        // Each reactor is rolled on its own, so the two can show different frames in the same
        // frame.
        reactorLeft.sprite = sprites[UnityEngine.Random.Range(0, sprites.Length)];
        reactorRight.sprite = sprites[UnityEngine.Random.Range(0, sprites.Length)];
    }

    public void Launch()
    {
        // The position is captured once, so y and z stay as they were at launch while the tween
        // changes only x.
        var pos = transform.position;

        new ProgressionFloat(6f, 0f, 2f, x =>
        {
            pos.x = x;
            transform.position = pos;
        });
        new ProgressionFloat(.3f, .8f, 2f, x =>
        {
            transform.localScale = new Vector3(x, x, x);
        });
        AudioSource.Play();
    }
}
