using UnityEngine;

/// <summary>
/// The punch at the end of a run, for one run attack level. Its damage is the player's current
/// damage, which PlayerConfig writes in on each read.
/// </summary>
[System.Serializable]
public class RunAttackData
{
    [SerializeField]
    private int _damage;

    [SerializeField]
    private GameObject _attackEffect;

    public int Damage => _damage;

    public GameObject AttackEffect => _attackEffect;

    public void SetDamage(int damage)
    {
        _damage = damage;
    }
}
