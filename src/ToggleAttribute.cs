using UnityEngine;

/// <summary>
/// Inspector only: shows a bool as a labelled toggle with two hidden bools beside it as sub-toggles.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Field)]
public class ToggleAttribute : PropertyAttribute
{
    public readonly string Label;
    public readonly string Field1;
    public readonly string Label1;
    public readonly string Field2;
    public readonly string Label2;

    public ToggleAttribute(string label, string field1, string label1, string field2, string label2)
    {
        Label = label;
        Field1 = field1;
        Label1 = label1;
        Field2 = field2;
        Label2 = label2;
    }
}
