/*
 * Names the curve shapes, from step to quintic, that easing can use.
 */
using UnityEngine;

public enum EasingType
{
    Step,
    Linear,
    Sine,
    Quadratic,
    Cubic,
    Quartic,
    Quintic
}
