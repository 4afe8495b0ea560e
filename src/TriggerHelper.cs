using UnityEngine;

/// <summary>
/// Animator parameter ids.
/// </summary>
public static class TriggerHelper
{
    public static readonly int Appear = Animator.StringToHash("Appear");
    public static readonly int Disappear = Animator.StringToHash("Disappear");
    public static readonly int Blink = Animator.StringToHash("Blink");
}
