using UnityEngine;

public static class VectorHelper
{
    /// <summary>
    /// The unit vector at the angle, counterclockwise from +x.
    /// </summary>
    public static Vector2 DegreeToVector2(float degree)
    {
        float radian = degree * Mathf.Deg2Rad;
        return new Vector2(Mathf.Cos(radian), Mathf.Sin(radian));
    }
}
