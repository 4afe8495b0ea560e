using UnityEngine;

/// <summary>
/// Timing of one ground hit: the bullet leaves BulletTime after the hit starts, the next hit may
/// start after ReadyTime, and the hit is over after AttackTime.
/// </summary>
[System.Serializable]
public class AttackData
{
    [SerializeField]
    private float _bulletTime;

    [SerializeField]
    private float _readyTime;

    [SerializeField]
    private float _attackTime;

    public AttackData(float bulletTime, float readyTime, float attackTime)
    {
        _bulletTime = bulletTime;
        _readyTime = readyTime;
        _attackTime = attackTime;
    }

    public float BulletTime => _bulletTime;

    public float ReadyTime => _readyTime;

    public float AttackTime => _attackTime;
}
