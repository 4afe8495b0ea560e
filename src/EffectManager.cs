using UnityEngine;

public static class EffectManager
{
    /// <summary>
    /// Plays the appear effect over the middle of the platform.
    /// </summary>
    public static void PlayAppearEffect(Platform platform)
    {
        Vector3 center = platform.GetComponent<Collider2D>().bounds.center;
        PlayEffect(SingletonScriptableObject<EffectFactory>.Instance.PlatformAppear, center, false);
    }

    /// <summary>
    /// Plays the effect at a world position; flip mirrors it to face left.
    /// </summary>
    public static GameObject PlayEffect(GameObject prefab, Vector3 position, bool flip)
    {
        return prefab.Create(position, flip ? HDirection.Left : HDirection.Right);
    }

    /// <summary>
    /// Lets the sprites under obj show only inside the sprite mask of the panel that holds them.
    /// </summary>
    public static void ProsessMaskEffectSpriteRenderer(GameObject obj)
    {
        obj.transform.TraverseComponentsInChildren<SpriteRenderer>(renderer => renderer.maskInteraction = SpriteMaskInteraction.VisibleInsideMask);
    }

    /// <summary>
    /// Lets the particles under obj show only inside the sprite mask of the panel that holds them.
    /// </summary>
    public static void ProsessMaskEffectParticleSystem(GameObject obj)
    {
        obj.transform.TraverseComponentsInChildren<ParticleSystemRenderer>(renderer => renderer.maskInteraction = SpriteMaskInteraction.VisibleInsideMask);
    }
}
