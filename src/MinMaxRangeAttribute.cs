using UnityEngine;

/// <summary>
/// Inspector only: the limits of the slider of a RangedFloat field.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Field)]
public class MinMaxRangeAttribute : PropertyAttribute
{
    public readonly float Min;
    public readonly float Max;

    public MinMaxRangeAttribute(float min, float max)
    {
        Min = min;
        Max = max;
    }
}
