using UnityEngine;

public static class QuadBezier
{
    /// <summary>
    /// The point at t (0 to 1) on the quadratic Bézier curve from start to end, pulled towards control.
    /// </summary>
    public static Vector3 QuadBezierTo(float t, Vector3 start, Vector3 end, Vector3 control)
    {
        float u = 1f - t;
        return start * (u * u) + control * (2f * u * t) + end * (t * t);
    }
}
