using UnityEngine;

/// <summary>
/// Animator parameter ids of the bird.
/// </summary>
public static class HashDictionary
{
    public static readonly int Fly = Animator.StringToHash("Fly");
    public static readonly int Stun1 = TriggerHelper.Stun1;
}
