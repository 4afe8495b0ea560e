/*
 * Tests for the player's attack data in PlayerConfig. Player builds the config with prefab, sound
 * and effect tables, places it as a resource and returns PlayerConfig.Instance, which the tests
 * treat as that same object. Prefs set the player and attack levels. The tests check per-hit
 * damage with the critical on the last hit, the levels at which run data exists, the throw
 * adapter, and the reload of level data and effect sets when the level changes.
 */
using System.Linq;
using Cydavia.Entity.PC;
using UnityEngine;
using Xunit;

public class PlayerDataTests : GameTest
{
    /// <summary>
    /// The PlayerConfig asset as the engine loads it: its attack tables, and prefabs for the bullets,
    /// effects and sounds of each hit. Its throw and run attack entries are the loader's.
    /// </summary>
    private static PlayerConfig Player()
    {
        // The attack tables come from a fresh AttackDataConfig; throw and run entries are not set
        // here.
        PlayerConfig config = ScriptableObject.CreateInstance<PlayerConfig>();
        Set(config, "_attackConfig", ScriptableObject.CreateInstance<AttackDataConfig>());
        Set(config, "_groundBulletPrefabs", Prefabs("Bullet", 5));
        Set(config, "_airBulletPrefab", Host.CreatePrefab("Air1"));
        Set(config, "_airBulletPrefab2", Host.CreatePrefab("Air2"));
        Set(config, "_groundAttackSounds", Enumerable.Range(0, 5).Select(i => Host.CreateAsset<AudioClip>("Hit" + i)).ToArray());
        Set(config, "_airAttackSounds", new[] { Host.CreateAsset<AudioClip>("AirHit0"), Host.CreateAsset<AudioClip>("AirHit1") });
        // Effect set 0 is Low and set 1 is High; a level data's _effectConfigIndex chooses between
        // them.
        Set(PlayerLevelConfig.Instance, "_effectConfigs", new[] { Effects("Low"), Effects("High") });
        Host.PlaceResource("PlayerConfig", config);
        return PlayerConfig.Instance;
    }

    private static GameObject[] Prefabs(string name, int count)
    {
        return Enumerable.Range(0, count).Select(i => Host.CreatePrefab(name + i)).ToArray();
    }

    /// <summary>
    /// Five ground effects, one air effect and three throw effects, matching the index ranges the
    /// tests read.
    /// </summary>
    private static PlayerEffectConfig Effects(string name)
    {
        PlayerEffectConfig effects = new PlayerEffectConfig();
        Set(effects, "_groundAttacks", Prefabs(name + "Ground", 5));
        Set(effects, "_airAttack", Host.CreatePrefab(name + "Air"));
        Set(effects, "_throwAttacks", Prefabs(name + "Throw", 3));
        return effects;
    }

    private static BonusData Bonus(int flat, float percent)
    {
        BonusData bonus = new BonusData();
        Set(bonus, "_bonus", flat);
        Set(bonus, "_bonusPercent", percent);
        return bonus;
    }

    /// <summary>
    /// Wears costume 1: its hat adds 5 damage, its shirt 50% critical.
    /// </summary>
    private static void WearCostume()
    {
        // Index 0 is an empty combo, so wearing index 1 picks up only this combo's hat and shirt
        // bonuses.
        CostumeCombo combo = new CostumeCombo();
        Set(combo.HatBonusData, "_damage", Bonus(5, 0));
        Set(combo.ShirtBonusData, "_critical", Bonus(0, 50));
        ShopConfig shop = ScriptableObject.CreateInstance<ShopConfig>();
        Set(shop.CostumeConfig, "_combos", new[] { new CostumeCombo(), combo });
        Host.PlaceResource("ShopConfig", shop);
        GamePrefs.PlayerHatIndex = 1;
        GamePrefs.PlayerShirtIndex = 1;
    }

    [Theory]
    [InlineData(1, 0, "45,81", "67")]
    [InlineData(3, 2, "45,45,49,87", "45,81")]
    [InlineData(5, 3, "45,49,54,58,103", "54,100")]
    public void HitsTakeTheLevelsDamageWithTheCriticalOnTheLastHit(int ground, int air, string groundDamages, string airDamages)
    {
        PlayerConfig config = Player();
        WearCostume();
        GamePrefs.PlayerLevel = 5;
        GamePrefs.GroundAttackLevel = ground;
        GamePrefs.AirAttackLevel = air;
        MainCanvas();

        GroundAttackHit[] hits = config.GroundAttackHits;
        AirAttackHit[] airHits = config.AirAttackHits;

        // At player level 5 with the costume worn, the base damage is expected to be 45.
        Assert.Equal(45, PCInfo.Damage);
        Assert.Equal(groundDamages, string.Join(",", hits.Select(h => h.Damage)));
        Assert.Equal(airDamages, string.Join(",", airHits.Select(h => h.Damage)));
        // The hit list is expected to have one hit per entry of the ground attack data for that
        // level.
        Assert.Equal(hits.Length, config.GetGroundAttackDatas(ground).Length);
        Assert.Equal(new[] { 1, 3 }, new[] { hits[0].Force, hits.Last().Force });
        Assert.Equal(0.3f, hits[1].ReadyTime);
        // Hit n takes bullet, effect and sound n from the config's tables; the first air hit uses
        // sound 0 and the bullet from GetAirAttackBulletPrefab(1).
        Assert.Same(config.GroundBullets[1], hits[1].BulletPrefab);
        Assert.Same(config.GroundAttackEffects[1], hits[1].AttackEffect);
        Assert.Same(config.GroundAttackSounds[1], hits[1].Sound);
        Assert.Same(config.AirAttackSounds[0], airHits[0].Sound);
        Assert.Same(config.GetAirAttackBulletPrefab(1), airHits[0].BulletPrefab);
    }

    [Fact]
    public void RunAttackDataExistsFromLevelTwoToTheMaxWithTheCurrentDamage()
    {
        PlayerConfig config = Player();
        GamePrefs.PlayerLevel = 2;
        // Reads RunAttackData for run levels 0 to 4 by changing the pref before each read.
        RunAttackData[] levels = new RunAttackData[5];
        for (int level = 0; level < 5; level++)
        {
            GamePrefs.RunAttackLevel = level;
            levels[level] = config.RunAttackData;
        }

        // Data is expected only at levels 2 and 3, matching GetRunAttackData; levels 0, 1 and 4
        // give null.
        Assert.Equal(new RunAttackData[] { null, null, config.GetRunAttackData(2), config.GetRunAttackData(3), null }, levels);
        Assert.Equal(25, levels[3].Damage);
    }

    [Fact]
    public void ThrowDataComesFromHoldThrowLevelOne()
    {
        PlayerConfig config = Player();
        MainCanvas();
        // ThrowData is null until a hold-throw level is set.
        Assert.Null(config.ThrowData);

        GamePrefs.HoldThrowLevel = 3;
        ThrowDataAdapter data = config.ThrowData;

        Assert.Equal(40, data.Damage);
        Assert.Equal(1, Get<int>(data, "_force"));
        Assert.Equal(60, Get<int>(data, "_bulletDamage"));
        Assert.Equal(3, Get<int>(data, "_bulletForce"));
        Assert.Equal(2.5f, Get<float>(data, "_fallSlideDistance"));
        // At hold-throw level 3, the effect is entry 2 of the throw effects.
        Assert.Same(config.ThrowAttackEffects[2], Get<GameObject>(data, "_attackEffectPrefab"));
        // Each read builds a new adapter, so a caller changing one does not affect the next.
        Assert.NotSame(data, config.ThrowData);
    }

    [Fact]
    public void TheStartAndLevelChangesLoadTheLevelsDataAndEffects()
    {
        PlayerConfig config = Player();
        PlayerEffectConfig[] effects = Get<PlayerEffectConfig[]>(PlayerLevelConfig.Instance, "_effectConfigs");
        PlayerEffectConfig low = effects[0];
        PlayerEffectConfig high = effects[1];
        // Levels 3 and 4 use the High set, and level 2 keeps the Low set.
        Set(PlayerLevelConfig.Instance.GetLevelData(3), "_effectConfigIndex", 1);
        Set(PlayerLevelConfig.Instance.GetLevelData(4), "_effectConfigIndex", 1);
        GamePrefs.PlayerLevel = 2;

        // Starting at level 2 loads damage 25 and the Low effects.
        MainCanvas();
        Assert.Equal(25, config.LevelData.Damage);
        Assert.Same(low.GroundAttacks, config.GroundAttackEffects);

        // A level-change broadcast reloads the level data and switches all three effect tables to
        // the High set.
        Messenger.Broadcast(EventID.PlayerLevelChanged, 3);
        Assert.Equal(30, config.LevelData.Damage);
        Assert.Same(high.GroundAttacks, config.GroundAttackEffects);
        Assert.Same(high.AirAttack, config.AirAttackEffect);
        Assert.Same(high.ThrowAttacks, config.ThrowAttackEffects);

        // A level on the same effect set keeps what was loaded.
        Set(high, "_airAttack", null);
        // Level 4 uses the same set as level 3, so the effects are not reloaded and the air effect
        // stays the one loaded before, even though the set's entry is now null.
        Messenger.Broadcast(EventID.PlayerLevelChanged, 4);
        Assert.Equal(35, config.LevelData.Damage);
        Assert.NotNull(config.AirAttackEffect);
    }

    [Fact]
    public void GroundAttackParamsPrintsTimingsDamageAndForce()
    {
        GroundAttackParams hit = new GroundAttackParams { BulletTime = 0.1f, ReadyTime = 0.3f, AttackTime = 0.5f, Damage = 40, Force = 3, SoundID = SoundID.None };

        // ToString prints the three timings, then damage and force; SoundID does not appear.
        Assert.Equal("[BulletTime:0.1 ReadyTime:0.3 AttackTime:0.5 Damage:40 Force:3]", hit.ToString());
    }
}
