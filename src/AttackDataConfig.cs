using UnityEngine;

/// <summary>
/// The player's attack tables by skill level. PlayerConfig holds the asset.
/// </summary>
public class AttackDataConfig : ScriptableObject
{
    [SerializeField]
    [Element("Hit")]
    private AttackData[] _groundAttackDatas =
    {
        new AttackData(0.1f, 0.3f, 0.5f),
        new AttackData(0.1f, 0.3f, 0.5f),
        new AttackData(0.1f, 0.3f, 0.5f),
        new AttackData(0.1f, 0.3f, 0.5f),
        new AttackData(0.1f, 0.3f, 0.5f)
    };

    [SerializeField]
    [Element("Level")]
    private GunData[] _gunDatas =
    {
        new GunData(10, false, new GunBullet(10, false)),
        new GunData(15, false, new GunBullet(15, false)),
        new GunData(20, true, new GunBullet(15, false)),
        new GunData(25, true, new GunBullet(20, false)),
        new GunData(30, true, new GunBullet(25, true))
    };

    [SerializeField]
    private int[] _manaUseSpecialSkill = { 3 };

    [SerializeField]
    [Element("Level")]
    private float[] _throwFallSlideDistances = { 0, 1.5f, 2.5f };

    /// <summary>
    /// Null below shooting level 1 and above the table: no gun.
    /// </summary>
    public GunData GetGunData(int level)
    {
        return level >= 1 && level <= _gunDatas.Length ? _gunDatas[level - 1] : null;
    }

    /// <summary>
    /// The first hits of the combo, as many as the ground attack level has.
    /// </summary>
    public AttackData[] GetAttackDatas(int level)
    {
        var datas = new AttackData[Configs.GetGroundAttackMaxHit(level)];
        System.Array.Copy(_groundAttackDatas, datas, datas.Length);
        return datas;
    }

    public AttackData Hit1() => _groundAttackDatas[0];

    public AttackData Hit2() => _groundAttackDatas[1];

    public AttackData Hit3() => _groundAttackDatas[2];

    public AttackData Hit4() => _groundAttackDatas[3];

    public AttackData Hit5() => _groundAttackDatas[4];

    public int GetManaUseSpecialSkill(int index)
    {
        return _manaUseSpecialSkill[index];
    }

    /// <summary>
    /// -1 asks for the saved hold-throw level; below level 1 the skill is not bought and nothing
    /// slides.
    /// </summary>
    public float GetThrowFallSlideDistance(int holdThrowLevel)
    {
        if (holdThrowLevel == -1)
        {
            holdThrowLevel = GamePrefs.HoldThrowLevel;
        }
        return holdThrowLevel < 1 ? 0 : _throwFallSlideDistances[holdThrowLevel - 1];
    }
}
