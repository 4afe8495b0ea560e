using UnityEngine;

/// <summary>
/// A hold-throw: the thrown enemy's damage and push where it lands, its damage and push when it
/// hits another enemy, how far it slides after landing, and the throw effect.
/// </summary>
[System.Serializable]
public class ThrowData
{
    [SerializeField]
    protected int _damage;

    [SerializeField]
    protected int _force;

    [SerializeField]
    protected int _bulletDamage;

    [SerializeField]
    protected int _bulletForce;

    [SerializeField]
    protected float _fallSlideDistance;

    [SerializeField]
    protected GameObject _attackEffectPrefab;

    public ThrowData()
    {
    }

    /// <summary>
    /// A copy that can be changed without touching the asset's data.
    /// </summary>
    protected ThrowData(ThrowData data)
    {
        _damage = data._damage;
        _force = data._force;
        _bulletDamage = data._bulletDamage;
        _bulletForce = data._bulletForce;
        _fallSlideDistance = data._fallSlideDistance;
        _attackEffectPrefab = data._attackEffectPrefab;
    }

    public int Damage => _damage;
}
