using UnityEngine;

public enum MissionAction
{
    Defeat,
    Collect,
    Skill,
    Discover,
    Misc
}

// A mission's TargetId is a value of its action's target enum. Those that name an EnemyType,
// ItemType or SkillType share its value.
public enum DefeatTarget
{
    Soldier = EnemyType.Soldier,
    Wolf = EnemyType.Wolf,
    Bird = EnemyType.Bird
}

public enum CollectionTarget
{
    Coin = ItemType.Coin,
    Mana = ItemType.Mana,
    Gem = ItemType.Gem,
    Star
}

public enum SkillTarget
{
    GroundAttack = SkillType.GroundAttack,
    AirAttack = SkillType.AirAttack,
    DoubleJump = SkillType.DoubleJump,
    HoldThrow = SkillType.HoldThrow,
    Shooting = SkillType.Shooting,
    SpecialSkill = SkillType.SpecialSkill,
    RunAttack = SkillType.RunAttack
}

public enum DiscoveryTarget
{
    SecretArea,
    SecretItem
}

public enum MiscTarget
{
    UseBooster,
    HitCheckpoint
}

/// <summary>
/// A goal of the player's: do Action to TargetId Total times. Count is how many are done.
/// </summary>
[System.Serializable]
public class Mission
{
    [SerializeField]
    private MissionAction _action;

    [SerializeField]
    private int _targetId;

    [SerializeField]
    private int _total;

    public Mission(MissionAction action, int targetId, int total)
    {
        _action = action;
        _targetId = targetId;
        _total = total;
    }

    public MissionAction Action => _action;

    public int TargetId => _targetId;

    public int Total => _total;

    public int Count { get; set; }
}
