/// <summary>
/// Interpolation along a row of values, with eased progress.
/// </summary>
public static class Spline
{
    /// <summary>
    /// Value at t (0..1) along pts, linear between consecutive points, once t is eased by easingType:
    /// in only, out only (the mirror), in and out (in over the first half, out over the second) or,
    /// when neither, not at all. Step jumps from the first to the last value at t = 0.5.
    /// </summary>
    public static float ScalarInterp(float[] pts, float t, EasingType easingType, bool easeIn, bool easeOut)
    {
        if (easingType == EasingType.Step)
            t = t < 0.5f ? 0 : 1;
        else if (easingType != EasingType.Linear && easeIn && easeOut)
            t = t < 0.5f ? EaseIn(2 * t, easingType) / 2 : 1 - EaseIn(2 - 2 * t, easingType) / 2;
        else if (easingType != EasingType.Linear && easeIn)
            t = EaseIn(t, easingType);
        else if (easingType != EasingType.Linear && easeOut)
            t = 1 - EaseIn(1 - t, easingType);

        int numSections = pts.Length - 1;
        int tSec = UnityEngine.Mathf.Min(UnityEngine.Mathf.FloorToInt(t * numSections), numSections - 1);
        float u = t * numSections - tSec;
        return pts[tSec] + (pts[tSec + 1] - pts[tSec]) * u;
    }

    /// <summary>
    /// Ease in: 1 - cos(t * pi / 2) for Sine, t^2 to t^5 from Quadratic to Quintic.
    /// </summary>
    private static float EaseIn(float t, EasingType easingType)
    {
        if (easingType == EasingType.Sine)
            return 1 - UnityEngine.Mathf.Cos(t * UnityEngine.Mathf.PI / 2);
        return UnityEngine.Mathf.Pow(t, easingType - EasingType.Linear);
    }
}
