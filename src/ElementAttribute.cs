using UnityEngine;

/// <summary>
/// Inspector only: labels the elements of an array field with a prefix and their number, as "Hit 1".
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Field)]
public class ElementAttribute : PropertyAttribute
{
    public readonly string Label;

    public ElementAttribute(string label)
    {
        Label = label;
    }
}
