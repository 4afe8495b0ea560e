/// <summary>
/// Converts stored int target ids to their target enums, and some target enums to game enums, by
/// plain casts. Each pairing therefore holds only while the two enums share their numbering, and
/// nothing checks that the result is a defined value.
/// </summary>
public static class MissionTargetExtensions
{
    public static DefeatTarget ToDefeatTarget(this int id)
    {
        return (DefeatTarget)id;
    }

    public static EnemyType ToEnemyType(this DefeatTarget target)
    {
        return (EnemyType)target;
    }

    public static CollectionTarget ToCollectionTarget(this int id)
    {
        return (CollectionTarget)id;
    }

    /// <summary>
    /// Star is no item and has no ItemType.
    /// </summary>
    public static ItemType ToItemType(this CollectionTarget target)
    {
        return (ItemType)target;
    }

    public static SkillTarget ToSkillTarget(this int id)
    {
        return (SkillTarget)id;
    }

    public static SkillType ToSkillType(this SkillTarget target)
    {
        // SkillTarget zero casts to SkillType.None, since None is SkillType's zero.
        return (SkillType)target;
    }

    public static DiscoveryTarget ToDiscoveryTarget(this int id)
    {
        return (DiscoveryTarget)id;
    }

    public static MiscTarget ToMiscTarget(this int id)
    {
        return (MiscTarget)id;
    }
}
