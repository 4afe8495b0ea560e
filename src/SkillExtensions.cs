/*
 * Maps each SkillType to its saved level and its level cap. Three caps are fixed, and three come
 * from Configs. GetLevel clamps the level plus an offset into 0..cap. IsMaxLevel compares the
 * saved level with the cap exactly. GetMaxLevel returns the cap itself. Skill types that are not
 * listed give 0, false and 1.
 */
using UnityEngine;

public static class SkillExtensions
{
	/// <summary>
	/// plusLevel lets callers ask about a future level. GroundAttack at level 4 with plusLevel 2
	/// gives 6, which is clamped to 5.
	/// </summary>
	public static int GetLevel(this SkillType skill, int plusLevel = 0)
	{
		switch (skill)
		{
			case SkillType.GroundAttack:
				return Mathf.Clamp(GamePrefs.GroundAttackLevel + plusLevel, 0, 5);
			case SkillType.AirAttack:
				return Mathf.Clamp(GamePrefs.AirAttackLevel + plusLevel, 0, 3);
			case SkillType.DoubleJump:
				return Mathf.Clamp(GamePrefs.DoubleJumpLevel + plusLevel, 0, Configs.DoubleJumpMaxLevel);
			case SkillType.HoldThrow:
				return Mathf.Clamp(GamePrefs.HoldThrowLevel + plusLevel, 0, Configs.HoldThrowMaxLevel);
			case SkillType.Shooting:
				return Mathf.Clamp(GamePrefs.ShootingAttackLevel + plusLevel, 0, 5);
			case SkillType.SpecialSkill:
				return Mathf.Clamp(GamePrefs.SpecialSkillLevel + plusLevel, 0, Configs.SpecialSkillMaxLevel);
		}
		return 0;
	}

    /// <summary>
    /// The raw saved level is compared with equality rather than going through GetLevel's clamp, so
    /// a saved value above the cap reads as not maxed.
    /// </summary>
    public static bool IsMaxLevel(this SkillType skill)
    {
        switch (skill)
        {
            case SkillType.GroundAttack:
                return 5 == GamePrefs.GroundAttackLevel;
            case SkillType.AirAttack:
                return 3 == GamePrefs.AirAttackLevel;
            case SkillType.DoubleJump:
                return Configs.DoubleJumpMaxLevel == GamePrefs.DoubleJumpLevel;
            case SkillType.HoldThrow:
                return Configs.HoldThrowMaxLevel == GamePrefs.HoldThrowLevel;
            case SkillType.Shooting:
                return 5 == GamePrefs.ShootingAttackLevel;
            case SkillType.SpecialSkill:
                return Configs.SpecialSkillMaxLevel == GamePrefs.SpecialSkillLevel;
        }
        return false;
    }

    public static int GetMaxLevel(this SkillType skill)
    {
        switch (skill)
        {
            case SkillType.GroundAttack:
                return 5;
            case SkillType.AirAttack:
                return 3;
            case SkillType.DoubleJump:
                return Configs.DoubleJumpMaxLevel;
            case SkillType.HoldThrow:
                return Configs.HoldThrowMaxLevel;
            case SkillType.Shooting:
                return 5;
            case SkillType.SpecialSkill:
                return Configs.SpecialSkillMaxLevel;
        }
        // An unlisted skill gets a cap of 1, while GetLevel reports it as level 0.
        return 1;
    }
}
