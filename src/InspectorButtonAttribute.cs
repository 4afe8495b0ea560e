using UnityEngine;

/// <summary>
/// Inspector only: draws a button of the given width that calls the named method.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Field)]
public class InspectorButtonAttribute : PropertyAttribute
{
    public readonly string MethodName;
    public readonly int ButtonWidth;

    public InspectorButtonAttribute(string methodName, int buttonWidth)
    {
        MethodName = methodName;
        ButtonWidth = buttonWidth;
    }
}
