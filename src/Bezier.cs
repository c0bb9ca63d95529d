/*
 * Evaluates quadratic and cubic Bezier curves, their tangents, and editor gizmos for them.
 */
using UnityEngine;

public static class QuadBez
{
	public static Vector3 Interp(Vector3 st, Vector3 en, Vector3 ctrl, float t)
	{
		float t_ = (1.0f - t);
		// Bernstein form. For example, t = 0.5 gives 0.25 st + 0.5 ctrl + 0.25 en.
		return t_* t_* st + 2.0f * t_* t* ctrl + t* t* en;
	}

	public static Vector3 Velocity(Vector3 st, Vector3 en, Vector3 ctrl, float t)
	{
		// The derivative of Interp with respect to t, expanded as a polynomial in t.
		return (2.0f * st - 4.0f * ctrl + 2.0f * en) * t + 2.0f * ctrl - 2.0f * st;
    }

	/// <summary>
	/// Red control polygon, a white 20-segment polyline of the curve, and a blue tangent at t.
	/// </summary>
	public static void GizmoDraw(Vector3 st, Vector3 en, Vector3 ctrl, float t)
	{
		Gizmos.color = Color.red;
		Gizmos.DrawLine(st, ctrl);
		Gizmos.DrawLine(ctrl, en);

		Gizmos.color = Color.white;
		Vector3 c_ = st;
        for (int i = 1; i <= 20; ++i)
        {
			float i_ = (float)i/20;
			Vector3 c = Interp(st, en, ctrl, i_);
			Gizmos.DrawLine(c, c_);
			c_ = c;
        }

		Gizmos.color = Color.blue;
		Vector3 p = Interp(st, en, ctrl, t);
		Gizmos.DrawLine(p, p + Velocity(st, en, ctrl, t));
	}

}

public static class CubicBez
{
	public static Vector3 Interp(Vector3 st, Vector3 en, Vector3 ctrl1, Vector3 ctrl2, float t)
	{
		float t_ = (1.0f - t);
        return t_ * t_ * t_ * st +
			3.0f * t_ * t_ * t * ctrl1 +
			3.0f * t_ * t * t * ctrl2 +
			t * t * t * en;
            
    }

	public static Vector3 Velocity(Vector3 st, Vector3 en, Vector3 ctrl1, Vector3 ctrl2, float t)
	{
		// The derivative of the cubic in Interp, expanded as a polynomial in t.
		return (-3.0f * st + 9.0f * ctrl1 - 9.0f * ctrl2 + 3.0f * en) * t * t +
			(6.0f * st - 12.0f * ctrl1 + 6.0f * ctrl2) * t +
			-3.0f * st + 3.0f * ctrl1;
	}

	public static void GizmoDraw(Vector3 st, Vector3 en, Vector3 ctrl1, Vector3 ctrl2, float t)
	{
		Gizmos.color = Color.red;
		Gizmos.DrawLine(st, ctrl1);
		Gizmos.DrawLine(ctrl2, en);

		Gizmos.color = Color.white;
		Vector3 c_ = st;
		for (int i = 1; i <= 20; ++i)
		{
			float i_ = (float)i / 20;
			Vector3 c = Interp(st, en, ctrl1, ctrl2, i_);
			Gizmos.DrawLine(c, c_);
			c_ = c;
		}

		Gizmos.color = Color.blue;
		Vector3 p = Interp(st, en, ctrl1, ctrl2, t);
		Gizmos.DrawLine(p, p + Velocity(st, en, ctrl1, ctrl2, t));
	}
	
}
