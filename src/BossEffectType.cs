/// <summary>
/// Boss effect kinds; None, the only value, is also the default zero.
/// </summary>
public enum BossEffectType
{
    None
}
