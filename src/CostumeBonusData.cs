/*
 * Stores one serialized BonusData per boosted stat, each created at initialisation; getter-only
 * properties hand them out, so a caller can read a slot but never assign a different one to it.
 */
using UnityEngine;

/// <summary>
/// What wearing a hat or a shirt adds to the player's stats.
/// </summary>
[System.Serializable]
public class CostumeBonusData
{
    [SerializeField]
    private BonusData _damage = new BonusData();

    [SerializeField]
    private BonusData _critical = new BonusData();

    [SerializeField]
    private BonusData _mana = new BonusData();

    public BonusData Damage => _damage;

    public BonusData Critical => _critical;

    public BonusData Mana => _mana;

    [SerializeField]
    private BonusData _hp = new BonusData();

    [SerializeField]
    private BonusData _gunDamage = new BonusData();

    [SerializeField]
    private BonusData _ammo = new BonusData();

    public BonusData HP => _hp;

    public BonusData GunDamage => _gunDamage;

    public BonusData Ammo => _ammo;
}
