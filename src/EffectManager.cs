using UnityEngine;

public static class EffectManager
{
    /// <summary>
    /// Plays the appear effect over the middle of the platform.
    /// </summary>
    public static void PlayAppearEffect(Platform platform)
    {
        Vector3 center = platform.GetComponent<Collider2D>().bounds.center;
        ExtensionMethods.Create(SingletonScriptableObject<EffectFactory>.Instance.PlatformAppear, center);
    }
}
