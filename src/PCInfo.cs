/// <summary>
/// The player character's stats now: the saved player level's base with the worn hat's and
/// shirt's bonuses.
/// </summary>
public static class PCInfo
{
    public static int Damage => GetInfo(LevelData.Damage, costume => costume.Damage).FinalBonus;

    /// <summary>
    /// Its base is the last ground hit's damage at the saved ground attack level.
    /// </summary>
    public static BonusInfo CriticalInfo
    {
        get
        {
            BulletData lastHit = PlayerBulletConfig.Instance.GetGroundAttackData(GamePrefs.GroundAttackLevel).Last();
            return GetInfo(lastHit.GetDamage(LevelData.Damage), costume => costume.Critical);
        }
    }

    public static BonusInfo ManaInfo => GetInfo(LevelData.Mana, costume => costume.Mana);

    private static PlayerLevelData LevelData => PlayerLevelConfig.Instance.GetLevelData(GamePrefs.PlayerLevel);

    private static BonusInfo GetInfo(int baseValue, System.Func<CostumeBonusData, BonusData> bonus)
    {
        ShopCostumeConfig costumes = ShopConfig.Instance.CostumeConfig;
        var info = new BonusInfo(baseValue, 0, 0);
        info.AddBonus(bonus(costumes.GetCombo(GamePrefs.PlayerHatIndex).HatBonusData));
        info.AddBonus(bonus(costumes.GetCombo(GamePrefs.PlayerShirtIndex).ShirtBonusData));
        return info;
    }

    public static int HP => LevelData.Hp;

    public static int Mana => ManaInfo.FinalBonus;

    /// <summary>
    /// The gun's ammo at the saved shooting level; none before the gun is learnt.
    /// </summary>
    public static int Ammo
    {
        get
        {
            GunData gun = PlayerConfig.Instance.GetGunData(GamePrefs.ShootingAttackLevel);
            return gun != null ? gun.Ammo : 0;
        }
    }

    public static int Level => GamePrefs.PlayerLevel;

    public static bool IsMaxLevel => Level >= PlayerLevelConfig.Instance.MaxLevel;

    /// <summary>
    /// Every StarsPerLevel stars gathered make a level, up to the last one.
    /// </summary>
    public static void AddStar(int stars)
    {
        int level = Level;
        GamePrefs.PlayerStar += stars;
        while (!IsMaxLevel && GamePrefs.PlayerStar >= PlayerLevelConfig.Instance.StarsPerLevel)
        {
            GamePrefs.PlayerStar -= PlayerLevelConfig.Instance.StarsPerLevel;
            GamePrefs.PlayerLevel++;
        }
        if (Level != level)
        {
            Messenger.Broadcast(EventID.PlayerLevelChanged, Level);
        }
    }
}
