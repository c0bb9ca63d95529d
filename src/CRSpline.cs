/*
 * Samples a Catmull-Rom spline through the inner points of pts, either uniformly per section or
 * spread by approximate length, and draws it as a gizmo.
 */
using UnityEngine;

public static class CRSpline
{
	/// <summary>
	/// pts needs at least 4 points, and t runs over 0..1. With 6 points there are 3 sections: t =
	/// 0.5 gives section 1 with u = 0.5 on pts[1..4], and t = 1 is held to section 2 with u = 1.
	/// </summary>
	public static Vector3 Interp(Vector3[] pts, float t)
	{
		int numSections = pts.Length - 3;
		int tSec = Mathf.Min(Mathf.FloorToInt(t * numSections), numSections - 1);
		float u = t * numSections - tSec;
		Vector3 a = pts[tSec];
		Vector3 b = pts[tSec + 1];
		Vector3 c = pts[tSec + 2];
		Vector3 d = pts[tSec + 3];

        return .5f *
            ((-a + 3f * b - 3f * c + d) * (u * u * u)
				+ (2f * a - 5f * b + 4f * c - d) * (u * u)
				+ (-a + c) * u
				+ 2f * b);
	}

	/// <summary>
	/// Approximates arc length by the straight distances between consecutive points, then walks the
	/// sections until t falls in one's share. For example, lengths 1,2,2,1 give a total of 4; at t
	/// = 0.75 section 1 covers 0..0.5, so the walk moves on to section 2, where u = 0.5.
	/// </summary>
	public static Vector3 InterpConstantSpeed(Vector3[] pts, float t)
	{
		int numSections = pts.Length - 3;
		float globalLength = 0;
		float[] segmentLength = new float[pts.Length - 1];
		for (int i = 0; i < pts.Length - 1; i++)
		{
			float currLength = (pts[i + 1] - pts[i]).magnitude;
			segmentLength[i] = currLength;
			globalLength += currLength;
		}
		// The curve runs from pts[1] to pts[pts.Length - 2]; the two end segments only steer it.
		globalLength -= segmentLength[0] + segmentLength[pts.Length - 2];

		int tSec = 1;
		float currLen = 0;
		double u = 0;
		do
		{
			double startpoint = currLen / globalLength;
			double endpoint = (currLen + segmentLength[tSec]) / globalLength;

			u = (t - startpoint) / (endpoint - startpoint);
			// The walk stops at the last section even when u is outside 0..1; the clamp below then
			// pins u to that section's end.
			if((u < 0 || u > 1) && tSec < numSections)
			{
				currLen += segmentLength[tSec];
				tSec++;
			}
			else
				break;
		} while (tSec < numSections + 1);

		u = Mathf.Clamp01((float)u);

		Vector3 a = pts[tSec - 1];
		Vector3 b = pts[tSec];
		Vector3 c = pts[tSec + 1];
		Vector3 d = pts[tSec + 2];

        return .5f *
            ((-a + 3f * b - 3f * c + d) * (float)(u * u * u)
				+ (2f * a - 5f * b + 4f * c - d) * (float)(u * u)
				+ (-a + c) * (float)u
				+ 2f * b);
	}

    /// <summary>
    /// Picks the section and u the same way Interp does.
    /// </summary>
    public static Vector3 Velocity(Vector3[] pts, float t)
	{
		int numSections = pts.Length - 3;
		int tSec = Mathf.Min(Mathf.FloorToInt(t * numSections), numSections - 1);
		float u = t * numSections - tSec;
		Vector3 a = pts[tSec];
		Vector3 b = pts[tSec + 1];
		Vector3 c = pts[tSec + 2];
		Vector3 d = pts[tSec + 3];

        return 1.5f *
            (-a + 3f * b - 3f * c + d) * (u * u)
				+ (2f * a - 5f * b + 4f * c - d) * u
				+ .5f * c - .5f * a;
	}

	public static void GizmoDraw(Vector3[] pts, float t)
	{
		Gizmos.color = Color.white;
		Vector3 c_ = Interp(pts, 0);
        for (int i = 1; i <= 20; ++i)
        {
			float i_ = (float)i / 20;
			Vector3 c = Interp(pts, i_);
			Gizmos.DrawLine(c, c_);
			c_ = c;
        }

		Gizmos.color = Color.blue;
		Vector3 p = Interp(pts, t);
		Gizmos.DrawLine(p, p + Velocity(pts, t));
	}
}
