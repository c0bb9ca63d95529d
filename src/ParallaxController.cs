/*
 * Scrolls this object left at speed units per second and moves each child sprite forward by
 * shiftOffset once it passes shiftTol on x. When changeColors is on and at least two sprites
 * exist, the first two sprites keep tweening towards random colours.
 */
using UnityEngine;

public class ParallaxController : MonoBehaviour
{
    public float colorTransitionSpeed;
    public SpriteRenderer[] sprites;
    public float speed = 5;
    public int shiftTol = -70;
    public int shiftOffset = 200;
    public bool changeColors = true;

    void Start()
    {
        if (!changeColors) return;
        if (sprites.Length < 2) return;

        // Rounding each channel to 0 or 1 limits the colours to eight: black, white, the three
        // primaries and their three mixes. sprites[0] jumps to one of them straight away, while
        // sprites[1] starts from its own colour.
        var color = new Color(Mathf.Round(UnityEngine.Random.Range(0f, 1f)),
        Mathf.Round(UnityEngine.Random.Range(0f, 1f)),
        Mathf.Round(UnityEngine.Random.Range(0f, 1f)));
        sprites[0].color = color;

        changeColor(0);
        changeColor(1);
    }

    void Update()
    {
        var pos = transform.position;
        // Moves by speed times frame time: at speed 5 and 0.02 seconds a frame, that is 0.1 units
        // a frame.
        pos = new Vector3(pos.x - speed * Time.deltaTime, pos.y, pos.z);
        transform.position = pos;

        foreach (var sprite in sprites)
        {
            // Compares the world x but shifts the local x. With the defaults, a sprite past x =
            // -70 moves 200 units to the right in local space.
            if (sprite.transform.position.x < shiftTol)
            {
                var tr = sprite.transform.localPosition;
                tr = new Vector3(tr.x + shiftOffset, tr.y, tr.z);
                sprite.transform.localPosition = tr;
            }

        }

    }
    void changeColor(int index)
    {
        var color = new Color(Mathf.Round(UnityEngine.Random.Range(0f, 1f)),
            Mathf.Round(UnityEngine.Random.Range(0f, 1f)),
            Mathf.Round(UnityEngine.Random.Range(0f, 1f)));
        // Tweens green, blue and red separately over the same duration. Only the red tween's done
        // callback calls changeColor again, so each sprite starts one new set of three tweens per
        // cycle until a game over stops them.
        new ProgressionFloat(sprites[index].color.g, color.g, colorTransitionSpeed, (x) =>
         {
             Utils.setSpriteColorComp(sprites[index], 1, x);
         });
        new ProgressionFloat(sprites[index].color.b, color.b, colorTransitionSpeed, (x) =>
         {
             Utils.setSpriteColorComp(sprites[index], 2, x);
         });
        new ProgressionFloat(sprites[index].color.r, color.r, colorTransitionSpeed, (x) =>
        {
            Utils.setSpriteColorComp(sprites[index], 0, x);
        }, () =>
        {
            changeColor(index);
        });
    }
}
