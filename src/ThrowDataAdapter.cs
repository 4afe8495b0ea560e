using UnityEngine;

/// <summary>
/// A copy of a ThrowData whose values PlayerConfig then sets for the saved hold-throw level.
/// </summary>
public class ThrowDataAdapter : ThrowData
{
    public ThrowDataAdapter(ThrowData data) : base(data)
    {
    }

    public void SetFallSlideDistance(float distance)
    {
        _fallSlideDistance = distance;
    }

    public void SetDamageAndForce(int damage, int force)
    {
        _damage = damage;
        _force = force;
    }

    public void SetBulletDamageAndForce(int damage, int force)
    {
        _bulletDamage = damage;
        _bulletForce = force;
    }

    public void SetAttackEffectPrefab(GameObject prefab)
    {
        _attackEffectPrefab = prefab;
    }
}
