using UnityEngine;

/// <summary>
/// Damage and push of the player's bullets by skill level. A level past a table reads its last
/// row, and a ground or air level below 1 reads the first, so the shop can look one level ahead.
/// </summary>
public class PlayerBulletConfig : SingletonScriptableObject<PlayerBulletConfig>
{
    // One row a ground attack level, one entry a hit; the last hit is the critical one.
    [SerializeField]
    private BulletData[][] _groundAttackDatas =
    {
        new[] { new BulletData(1, 1), new BulletData(1.2f, 3) },
        new[] { new BulletData(1, 1), new BulletData(1, 1), new BulletData(1.25f, 3) },
        new[] { new BulletData(1, 1), new BulletData(1, 1), new BulletData(1.1f, 1), new BulletData(1.3f, 3) },
        new[] { new BulletData(1, 1), new BulletData(1, 1), new BulletData(1.1f, 1), new BulletData(1.2f, 1), new BulletData(1.4f, 3) },
        new[] { new BulletData(1, 1), new BulletData(1.1f, 1), new BulletData(1.2f, 1), new BulletData(1.3f, 1), new BulletData(1.55f, 3) }
    };

    // Two hits at most: PlayerConfig has bullet prefabs and sounds for two air hits.
    [SerializeField]
    private BulletData[][] _airAttackDatas =
    {
        new[] { new BulletData(1, 2) },
        new[] { new BulletData(1, 1), new BulletData(1.2f, 3) },
        new[] { new BulletData(1.2f, 1), new BulletData(1.5f, 3) }
    };

    [SerializeField]
    [Element("Level")]
    private int[] _specialSkillDamages = { 60, 80, 100, 120, 150 };

    [SerializeField]
    [Element("Level")]
    private int[] _holdThrowDamages = { 30, 45, 60 };

    [SerializeField]
    [Element("Level")]
    private int[] _holdThrowFallDamages = { 20, 30, 40 };

    [SerializeField]
    private int _holdThrowForce = 3;

    [SerializeField]
    private int _holdThrowFallForce = 1;

    [SerializeField]
    [Element("Level")]
    private int[] _doubleJumpDamages = { 20, 30, 40 };

    public BulletData[] GetGroundAttackData(int groundLevel)
    {
        return Row(_groundAttackDatas, groundLevel);
    }

    public BulletData[] GetAirAttackData(int airLevel)
    {
        return Row(_airAttackDatas, airLevel);
    }

    /// <summary>
    /// Level 0 is a skill not bought yet and does no damage.
    /// </summary>
    public int GetDamage(PlayerBulletType type, int level)
    {
        if (level < 1)
        {
            return 0;
        }
        switch (type)
        {
            case PlayerBulletType.SpecialSkill:
                return Row(_specialSkillDamages, level);
            case PlayerBulletType.HoldAndThrow:
                return Row(_holdThrowDamages, level);
            default:
                return Row(_doubleJumpDamages, level);
        }
    }

    /// <summary>
    /// At the saved hold-throw level: the fall is the thrown enemy landing, the bullet is the
    /// thrown enemy hitting another.
    /// </summary>
    public void GetHoldThrowDamage(out int fallDamage, out int fallForce, out int bulletDamage, out int bulletForce)
    {
        int level = GamePrefs.HoldThrowLevel;
        fallDamage = Row(_holdThrowFallDamages, level);
        fallForce = _holdThrowFallForce;
        bulletDamage = GetDamage(PlayerBulletType.HoldAndThrow, level);
        bulletForce = _holdThrowForce;
    }

    private static T Row<T>(T[] table, int level)
    {
        return table[Mathf.Clamp(level, 1, table.Length) - 1];
    }
}
