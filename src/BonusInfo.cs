/// <summary>
/// A base stat and the bonuses added to it. Percents are of the value they apply to: 10 adds a
/// tenth, truncated.
/// </summary>
public class BonusInfo
{
    private int _bonus;
    private float _bonusPercent;

    public BonusInfo(int baseValue, int bonus, float bonusPercent)
    {
        Base = baseValue;
        _bonus = bonus;
        _bonusPercent = bonusPercent;
    }

    public int Base { get; }

    public int FinalBonus => GetFinal(Base);

    public void AddBonus(BonusData data)
    {
        _bonus += data.Bonus;
        _bonusPercent += data.BonusPercent;
    }

    public int GetFinal(int value)
    {
        return value + _bonus + (int)(value * _bonusPercent / 100);
    }

    /// <summary>
    /// What the bonuses add to the base.
    /// </summary>
    public int Delta => FinalBonus - Base;
}
