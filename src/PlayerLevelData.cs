using UnityEngine;

/// <summary>
/// The player's base stats at one player level, and which effect set the level shows.
/// </summary>
[System.Serializable]
public class PlayerLevelData
{
    [SerializeField]
    private int _hp;

    [SerializeField]
    private int _mana;

    [SerializeField]
    private int _damage;

    [SerializeField]
    private int _effectConfigIndex;

    public PlayerLevelData(int hp, int mana, int damage)
    {
        _hp = hp;
        _mana = mana;
        _damage = damage;
    }

    public int Hp => _hp;

    public int Mana => _mana;

    public int Damage => _damage;

    /// <summary>
    /// Index into PlayerLevelConfig's effect sets; levels may share one.
    /// </summary>
    public int EffectConfigIndex => _effectConfigIndex;
}
