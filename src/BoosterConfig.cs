using UnityEngine;

public class BoosterConfig : SingletonScriptableObject<BoosterConfig>
{
    [SerializeField]
    private int _shieldAmount = 3;

    [SerializeField]
    private int _manaAmount = 2;

    /// <summary>
    /// The shield points that a shield booster gives.
    /// </summary>
    public int ShieldAmount { get { return _shieldAmount; } }

    /// <summary>
    /// The extra mana that a mana booster gives.
    /// </summary>
    public int ManaAmount { get { return _manaAmount; } }

    [SerializeField]
    private BonusData _damageCritical = new BonusData(0, 50);

    /// <summary>
    /// What a damage booster adds to the critical hit.
    /// </summary>
    public BonusData DamageCritical { get { return _damageCritical; } }
}
