/// <summary>
/// Skill kinds with None at zero; ToSkillType casts SkillTarget numbers onto these values.
/// </summary>
public enum SkillType
{
    None,
    GroundAttack,
    AirAttack,
    DoubleJump,
    HoldThrow,
    Shooting,
    SpecialSkill,
    RunAttack,
    HoldAction
}
