/*
 * Asset holding a falling stone's tuning values behind getter-only properties; its only logic
 * picks one of its sprites at random.
 */
using UnityEngine;

/// <summary>
/// A falling stone: how it falls, how it looks and what its hit does.
/// </summary>
public class FallBulletConfig : ScriptableObject
{
    [SerializeField] private float _fallSpeed = 5f;
    [SerializeField] private float _accelerateSpeed = 10f;
    /// <summary>
    /// Must hold at least one sprite, or GetRandomSprite throws.
    /// </summary>
    [SerializeField] private Sprite[] _sprites;
    [SerializeField] private GameObject _fallSignalEffect;
    [SerializeField] private GameObject _hitEffect;
    [SerializeField] private int _damage = 1;
    [SerializeField] private int _force = 1;
    [SerializeField] private SoundID _hitSound = SoundID.StoneHit;

    public float FallSpeed { get { return _fallSpeed; } }
    public float AccelerateSpeed { get { return _accelerateSpeed; } }
    public GameObject FallSignalEffect { get { return _fallSignalEffect; } }
    public GameObject HitEffect { get { return _hitEffect; } }
    public int Damage { get { return _damage; } }
    public int Force { get { return _force; } }
    public SoundID HitSound { get { return _hitSound; } }

    public Sprite GetRandomSprite()
    {
        // Random.Range with ints excludes its upper bound, so with 3 sprites this returns index 0,
        // 1 or 2; with an empty array it returns 0, and the index then throws.
        return _sprites[Random.Range(0, _sprites.Length)];
    }
}
