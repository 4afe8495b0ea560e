/// <summary>
/// The three booster kinds, counted at runtime by BoosterHelper.
/// </summary>
public enum Booster
{
    Damage,
    Mana,
    Shield
}
