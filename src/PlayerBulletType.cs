/// <summary>
/// The player's bullets whose damage comes from a per-level table.
/// </summary>
public enum PlayerBulletType
{
    SpecialSkill,
    HoldAndThrow,
    DoubleJump
}
