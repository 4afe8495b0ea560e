using UnityEngine;

/// <summary>
/// A bonus to one stat: a flat amount and a percent of the stat.
/// </summary>
[System.Serializable]
public class BonusData
{
    [SerializeField]
    private int _bonus;

    [SerializeField]
    private float _bonusPercent;

    public int Bonus => _bonus;

    public float BonusPercent => _bonusPercent;

    public BonusData()
    {
    }

    public BonusData(int bonus, float bonusPercent)
    {
        _bonus = bonus;
        _bonusPercent = bonusPercent;
    }

    public bool IsHaveBonus => _bonus != 0 || _bonusPercent != 0;
}
