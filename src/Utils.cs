/*
 * Colour helpers for sprites. Color is a value type, so each setter copies the sprite's colour,
 * changes one part and assigns it back.
 */
using UnityEngine;

public class Utils
{
    public static Color invertColor(Color color)
    {
        // The three-argument constructor leaves alpha at 1.
        return new Color(1 - color.r, 1 - color.g, 1 - color.b);
    }

    public static void setSpriteAlpha(SpriteRenderer sprite, float alpha)
    {
        var color = sprite.color;
        color.a = alpha;
        sprite.color = color;
    }

    public static void setSpriteColorComp(SpriteRenderer sprite, int comp, float value)
    {
        var color = sprite.color;
        switch (comp)
        {
            case 0:
                color.r = value;
                break;
            case 1:
                color.g = value;
                break;
            // Any comp other than 0 or 1 sets blue.
            default:
                color.b = value;
                break;
        }
        sprite.color = color;
    }
}
