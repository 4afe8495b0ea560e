/*
 * Holds the player's tuning values set in the Unity inspector and combines them with upgrade
 * levels from GamePrefs, base damage from PCInfo and bullet data from PlayerBulletConfig to build
 * per-hit attack data. Getters such as GroundAttackHits, AirAttackHits and ThrowData build new
 * arrays or adapters on every read, so each read reflects the current levels. The level-dependent
 * effect properties stay null until OnPlayerLevelChanged runs. That happens either through the
 * PlayerLevelChanged listener that Init registers or through a direct UpdateConfig call.
 */
using UnityEngine;

using Cydavia.Entity.PC;

public class PlayerConfig : SingletonScriptableObject<PlayerConfig>
{
    #region Attack

    /// <summary>
    /// Shared source for ground attack timings, the Hit1 to Hit5 data, gun data, skill mana and
    /// throw slide distance; every getter that forwards to it needs it assigned in the asset.
    /// </summary>
    [SerializeField]
    private AttackDataConfig _attackConfig;

    [SerializeField]
    private PlayerSkinConfig _skinConfig;

    public PlayerSkinConfig SkinConfig => _skinConfig;

    #endregion

    // Walk
    [Header("Movement")]
    [SerializeField]
    private float _walkSpeed = 5;

    public float WalkSpeed => _walkSpeed;

    // Jump & Fall
    [SerializeField]
    private float _jumpSpeed = 10;

    public float JumpSpeed => _jumpSpeed;

    /// <summary>
    /// Falling reuses the jump speed, so changing _jumpSpeed changes both the rise and the fall
    /// rate.
    /// </summary>
    public float FallSpeed => _jumpSpeed;

    [SerializeField]
    private float _jumpHeight = 3 * Configs.TileHeight + 0.1f;
    public float JumpHeight => _jumpHeight;

    [SerializeField]
    private float _doubleJumpTop = Configs.TileHeight - 0.1f;
    public float DoubleJumpTop => _doubleJumpTop;

    [SerializeField]
    private float _jumpMinTime = 0.1f;
    public float JumpMinTime => _jumpMinTime;

    [SerializeField]
    private float _stickPlatformMaxTime = 0.1f;
    public float StickPlatformMaxTime => _stickPlatformMaxTime;

    // Run Attack
    [Header("Run Attack")]
    [SerializeField]
    private RunData _runData;

    public RunData RunData => _runData;

    [SerializeField]
    private RunAttackData[] _runAttackDatas = new RunAttackData[Configs.RunAttackMaxLevel - 1];

    public RunAttackData RunAttackData
    {
        get
        {
            // Returns null for level 1 or below and for any level above RunAttackMaxLevel; for
            // example, level 3 reads index 1.
            var level = GamePrefs.RunAttackLevel;
            if (level > 1 && level <= Configs.RunAttackMaxLevel)
            {
                var d = _runAttackDatas[level - 2];
                // SetDamage is called with the current PCInfo.Damage on every read, before the
                // entry is returned.
                d.SetDamage(PCInfo.Damage);
                return d;
            }
            return null;
        }
    }

    /// <summary>
    /// Unlike RunAttackData, this has no upper bound check and no damage refresh; level 1 or below
    /// returns null and level 4 reads index 2.
    /// </summary>
    public RunAttackData GetRunAttackData(int level)
    {
        if (level <= 1)
        {
            return null;
        }
        return _runAttackDatas[level - 2];
    }

    // Attack Skill
    [SerializeField]
    private AttackRange _attackSkillRange;

    public AttackRange AttackSkillRange => _attackSkillRange;

    public GunData GetGunData(int level)
    {
        return _attackConfig.GetGunData(level);
    }

    // Ground Auto Attack
    public AttackData[] GetGroundAttackDatas(int level)
    {
        return _attackConfig.GetAttackDatas(level);
    }

    /// <summary>
    /// Each of the five hit properties reads from _attackConfig on every access.
    /// </summary>
    public AttackData Attack1 => _attackConfig.Hit1();

    public AttackData Attack2 => _attackConfig.Hit2();

    public AttackData Attack3 => _attackConfig.Hit3();

    public AttackData Attack4 => _attackConfig.Hit4();

    public AttackData Attack5 => _attackConfig.Hit5();

    /// <summary>
    /// One hit is built per bullet entry for the current GroundAttackLevel. The ground attack data,
    /// effects, bullet prefabs and sounds are all read at the same index, so each must have at
    /// least as many entries as bulletDatas. GroundAttackEffects is null until OnPlayerLevelChanged
    /// has run.
    /// </summary>
    public GroundAttackHit[] GroundAttackHits
    {
        get
        {
            var playerBulletConfig = PlayerBulletConfig.Instance;

            int damage = PCInfo.Damage;
            // Ground attack
            int level = GamePrefs.GroundAttackLevel;
            BulletData[] bulletDatas = playerBulletConfig.GetGroundAttackData(level);
            AttackData[] hitDatas = GetGroundAttackDatas(level);
            var effects = GroundAttackEffects;
            var bulletPrefabs = GroundBullets;
            var sounds = GroundAttackSounds;

            int hitCount = bulletDatas.Length;
            var hits = new GroundAttackHit[hitCount];
            for (int i = 0; i < hitCount; i++)
            {
                var bd = bulletDatas[i];
                var hd = hitDatas[i];
                // Each hit's damage is derived from the player's base damage through that bullet's
                // GetDamage.
                int d = bd.GetDamage(damage);
                int force = bd.Force;
                // Critical
                if (i == hitCount - 1)
                {
                    d = PCInfo.CriticalInfo.GetFinal(d);
                }
                hits[i] = new GroundAttackHit(hd.BulletTime, hd.ReadyTime, hd.AttackTime, bulletPrefabs[i], d, force, effects[i], sounds[i]);
            }
            return hits;
        }
    }

    // Air Attack
    [Header("Air Attack")]
    [SerializeField]
    [Tooltip("Top-Down |\\")]
    private MoveData _airAttackMove = new MoveData(40, 10, 0.3f);
    public MoveData AirAttackMove => _airAttackMove;

    [SerializeField]
    [InspectorName("Min Height")]
    private float _airAttackMinHeight = 0.9f;
    public float AirAttackMinHeight => _airAttackMinHeight;

    [SerializeField]
    [InspectorName("Min Time")]
    private float _airAttackMinTime = 0.25f;
    public float AirAttackMinTime => _airAttackMinTime;

    [Header("Air Backward")]
    [SerializeField]
    [Tooltip("Bottom-Up \\|")]
    private MoveData _airBackwardMove = new MoveData(15, 10, -0.8f);
    public MoveData AirBackwardMove => _airBackwardMove;

    [SerializeField]
    [InspectorName("Time")]
    private float _airBackwardTime = 0.25f;
    public float AirBackwardTime => _airBackwardTime;

    /// <summary>
    /// Mirrors GroundAttackHits but only uses bullet data and sounds. The prefab comes from
    /// GetAirAttackBulletPrefab with a 1-based hit number, so any hit past the second gets a null
    /// prefab.
    /// </summary>
    public AirAttackHit[] AirAttackHits
    {
        get
        {
            var playerBulletConfig = PlayerBulletConfig.Instance;

            int damage = PCInfo.Damage;
            // Air attack
            int level = GamePrefs.AirAttackLevel;
            BulletData[] bulletDatas = playerBulletConfig.GetAirAttackData(level);
            var sounds = AirAttackSounds;

            int hitCount = bulletDatas.Length;
            var hits = new AirAttackHit[hitCount];
            for (int i = 0; i < hitCount; i++)
            {
                var bd = bulletDatas[i];
                int d = bd.GetDamage(damage);
                int force = bd.Force;
                // Critical
                if (i == hitCount - 1)
                {
                    // As with ground attacks, the critical calculation applies only to the last
                    // air hit.
                    d = PCInfo.CriticalInfo.GetFinal(d);
                }
                hits[i] = new AirAttackHit(GetAirAttackBulletPrefab(i + 1), d, force, sounds[i]);
            }
            return hits;
        }
    }

    [SerializeField]
    [InspectorName("Air Detect")]
    private GameObject _playerAirBulletPrefab;

    public GameObject PlayerAirBulletPrefab => _playerAirBulletPrefab;

    [SerializeField]
    [InspectorName("Air Attack 1")]
    private GameObject _airBulletPrefab;

    [SerializeField]
    [InspectorName("Air Attack 2")]
    private GameObject _airBulletPrefab2;

    /// <summary>
    /// Takes a 1-based hit number: 1 and 2 map to the two serialized prefabs, and any other value
    /// returns null.
    /// </summary>
    public GameObject GetAirAttackBulletPrefab(int hit)
    {
        if (hit == 1)
        {
            return _airBulletPrefab;
        }
        else if (hit == 2)
        {
            return _airBulletPrefab2;
        }
        return null;
    }

    // Double Jump Attack
    [Header("Double Jump")]
    [SerializeField]
    [InspectorName("Bullet Time")]
    private float _doubleJumpBulletTime = 0.1f;
    public float DoubleJumpBulletTime => _doubleJumpBulletTime;

    [SerializeField]
    [InspectorName("Attack Time")]
    private float _doubleJumpAttackTime = 0.5f;
    public float DoubleJumpAttackTime => _doubleJumpAttackTime;

    [SerializeField]
    [InspectorName("Double Jump")]
    private GameObject _doubleJumpBulletPrefab;

    public GameObject DoubleJumpBulletPrefab => _doubleJumpBulletPrefab;

    // Skill Attack
    public int SkillMana => _attackConfig.GetManaUseSpecialSkill(0);

    [Header("Skill")]
    [SerializeField]
    [InspectorName("Bullet Time")]
    private float _skillBulletTime = 0.5f;
    public float SkillBulletTime => _skillBulletTime;

    [SerializeField]
    [InspectorName("Time")]
    private float _skillTime = 1;
    public float SkillTime => _skillTime;

    [SerializeField]
    [InspectorName("Game Speed")]
    private float _skillGameSpeed = 0.5f;
    public float SkillGameSpeed => _skillGameSpeed;

    [SerializeField]
    [InspectorName("Skill")]
    private GameObject _skillBulletPrefab;
    [SerializeField]
    [InspectorName("Skill Small")]
    private GameObject _skillBulletPrefabSmall;

    /// <summary>
    /// The full prefab is used only when the special skill is at its maximum level; every lower
    /// level gets the small prefab.
    /// </summary>
    public GameObject SkillBulletPrefab
    {
        get
        {
            if (SkillType.SpecialSkill.IsMaxLevel())
            {
                return _skillBulletPrefab;
            }
            else
            {
                return _skillBulletPrefabSmall;
            }
        }
    }

    [SerializeField]
    [InspectorName("Revive")]
    private GameObject _reviveBullet;

    public GameObject ReviveBulletPrefab => _reviveBullet;

    // Throw & Hold
    [Header("Hold Throw")]
    [SerializeField]
    [InspectorName("Grab")]
    private GrabData _grabData;

    public GrabData GrabData => _grabData;

    [SerializeField]
    [InspectorName("Throw")]
    private ThrowData _throwData;

    /// <summary>
    /// Returns null while HoldThrowLevel is below 1. Otherwise it wraps _throwData in a new adapter
    /// on each read and fills it with slide distance, fall and bullet damage and force, and the
    /// level's effect. The effect index is level - 1, so level 2 reads ThrowAttackEffects entry 1,
    /// and OnPlayerLevelChanged must have run for that array to be set.
    /// </summary>
    public ThrowDataAdapter ThrowData
    {
        get
        {
            int level = GamePrefs.HoldThrowLevel;
            if (level < 1)
            {
                return null;
            }
            // All four damage and force values come back through out parameters and are applied to
            // the adapter below.
            PlayerBulletConfig.Instance.GetHoldThrowDamage(out int fallDamage, out int fallForce, out int bulletDamage, out int bulletForce);
            var data = new ThrowDataAdapter(_throwData);
            data.SetFallSlideDistance(_attackConfig.GetThrowFallSlideDistance(-1));
            data.SetDamageAndForce(fallDamage, fallForce);
            data.SetBulletDamageAndForce(bulletDamage, bulletForce);
            data.SetAttackEffectPrefab(ThrowAttackEffects.Get(level - 1));
            return data;
        }
    }

    /// <summary>
    /// Unlike ThrowData, this passes the caller's level straight to the attack config instead of
    /// -1.
    /// </summary>
    public float GetFallSlideDistance(int holdThrowLevel)
    {
        return _attackConfig.GetThrowFallSlideDistance(holdThrowLevel);
    }

    // Fall & Land
    [Header("Fall")]
    [SerializeField]
    [InspectorName("Distance")]
    private float _fallDistance = 1.5f;

    [SerializeField]
    [InspectorName("Height")]
    private float _fallHeight = 1;
    public float FallHeight => _fallHeight;

    [SerializeField]
    [InspectorName("Speed X")]
    private float _fallSpeedX = 3;
    public float FallSpeedX => _fallSpeedX;

    /// <summary>
    /// Recomputed on every read from distance, height and horizontal speed, so changing any of the
    /// three fields changes the vertical speed.
    /// </summary>
    public float FallSpeedY => Utils2.GetParabolaSpeedY(_fallDistance, _fallHeight, _fallSpeedX);

    // Down
    [Header("Down")]
    [SerializeField]
    [InspectorName("Slide")]
    private float _downSlide = 2;
    public float DownSlide => _downSlide;

    /// <summary>
    /// Has no public getter and is used only to derive DownSpeedY.
    /// </summary>
    [SerializeField]
    [InspectorName("Distance")]
    private float _downDistance = 4;

    [SerializeField]
    [InspectorName("Height")]
    private float _downHeight = 1;
    public float DownHeight => _downHeight;

    [SerializeField]
    [InspectorName("Speed X")]
    private float _downSpeedX = 4;
    public float DownSpeedX => _downSpeedX;

    /// <summary>
    /// Recomputed on every read, in the same way as FallSpeedY, from the Down fields.
    /// </summary>
    public float DownSpeedY => Utils2.GetParabolaSpeedY(_downDistance, _downHeight, _downSpeedX);

    [SerializeField]
    [InspectorName("Time")]
    private float _downTime = 1;
    public float DownTime => _downTime;

    // StandUp
    [Header("Stand Up")]
    [SerializeField]
    [InspectorName("Time")]
    private float _standUpTime = 1;
    public float StandUpTime => _standUpTime;

    [SerializeField]
    [InspectorName("Ready Time")]
    private float _standUpReadyTime = 0.5f;
    public float StandUpReadyTime => _standUpReadyTime;

    // Slip
    [Header("Slip")]
    [SerializeField]
    [InspectorName("Angle")]
    private float _slipAngle = 10;
    public float SlipAngle => _slipAngle;

    [SerializeField]
    [InspectorName("Speed")]
    private float _slipSpeed = 5;

    [SerializeField]
    [InspectorName("Acc")]
    private float _slipAcc = 0.1f;
    public float SlipSpeed => _slipSpeed;
    public float SlipAcc => _slipAcc;

    // Hole
    [Header("Hole")]
    [SerializeField]
    [InspectorName("Jump Width")]
    private float _holeJumpWidth = 5;

    [SerializeField]
    [InspectorName("Jump Height")]
    private float _holeJumpHeight = 5;
    public float HoleJumpHeight => _holeJumpHeight;

    [SerializeField]
    [InspectorName("Jump Speed X")]
    private float _holeJumpSpeedX = 5;
    public float HoleJumpSpeedX => _holeJumpSpeedX;

    public float HoleJumpSpeedY => Utils2.GetParabolaSpeedY(_holeJumpWidth, _holeJumpHeight, _holeJumpSpeedX);

    // Bullets Config
    [Header("Bullet Prefabs")]
    [SerializeField]
    [Element("Hit")]
    private GameObject[] _groundBulletPrefabs = new GameObject[5];
    public GameObject[] GroundBullets => _groundBulletPrefabs;

    /// <summary>
    /// This and the effect properties below are assigned only in OnPlayerLevelChanged.
    /// </summary>
    public PlayerLevelData LevelData { get; private set; }

    public GameObject[] GroundAttackEffects { get; private set; }

    public GameObject AirAttackEffect { get; private set; }

    public GameObject DoubleJumpAttackEffect { get; private set; }

    public GameObject[] ThrowAttackEffects { get; private set; }

    public GameObject[] SpecialSkillAttackEffects { get; private set; }

    public DoubleGameObject GroundAttackDamageEffect { get; private set; }

    public DoubleGameObject[] AirAttackDamageEffects { get; private set; }

    public GameObject SpecialSkillDamageEffect { get; private set; }

    public GameObject FireBulletEffectPrefab { get; private set; }

    /// <summary>
    /// Returns the ready time of each ground attack at the given level, in the same order as
    /// GetGroundAttackDatas.
    /// </summary>
    public float[] GroundAttackReadyTimes(int level)
    {
        var datas = GetGroundAttackDatas(level);
        float[] times = new float[datas.Length];
        for(int i = 0; i < datas.Length; i++)
        {
            times[i] = datas[i].ReadyTime;
        }
        return times;
    }

    [Header("Effect Prefabs")]
    [SerializeField]
    [InspectorName("Attack Hit")]
    private GameObject _attackDamagePrefab;
    public GameObject AttackDamagePrefab => _attackDamagePrefab;

    [SerializeField]
    [InspectorName("Special Skill Fire Bullet")]
    private GameObject _fireBulletEffectPrefab;
    [SerializeField]
    [InspectorName("Revive")]
    private GameObject _reviveEffectPrefab;
    public GameObject ReviveEffectPrefab => _reviveEffectPrefab;


    [Header("Sounds")]
    [SerializeField]
    private AudioClip[] _groundAttackSounds = new AudioClip[5];
    public AudioClip[] GroundAttackSounds => _groundAttackSounds;

    [SerializeField]
    private AudioClip[] _airAttackSounds = new AudioClip[2];
    public AudioClip[] AirAttackSounds => _airAttackSounds;

    [SerializeField]
    [InspectorName("Double Jump Attack")]
    private AudioClip _doubleJumpAttackSound;
    public AudioClip DoubleJumpAttackSound => _doubleJumpAttackSound;

    [Header("Stun")]
    [SerializeField]
    [InspectorName("Distance")]
    private float _stunDistance = 1;
    public float StunDistance => _stunDistance;

    [SerializeField]
    [InspectorName("Speed")]
    private float _stunSpeed = 5;
    public float StunSpeed => _stunSpeed;

    [SerializeField]
    [InspectorName("Duration")]
    private float _stunDuration = 0.2f;
    public float StunDuration => _stunDuration;

    [Header("Others")]
    [SerializeField]
    private float _actionButtonCacheTime = 0.5f;
    public float ActionButtonCacheTime => _actionButtonCacheTime;

    [SerializeField]
    private float _reviveImmortalTime = 1;
    public float ReviveImmortalTime => _reviveImmortalTime;

    /// <summary>
    /// Cached so OnPlayerLevelChanged can skip reassigning effects when the level's config object
    /// has not changed.
    /// </summary>
    private PlayerEffectConfig _effectConfig;

    public void Init()
    {
        // Only registers the handler and loads nothing yet, so the current level's data stays
        // unset until the event fires or UpdateConfig is called.
        Messenger.AddListener<int>(EventID.PlayerLevelChanged, OnPlayerLevelChanged, true);
    }

    public void UpdateConfig()
    {
        // Applies the saved player level immediately through the same handler the event uses.
        OnPlayerLevelChanged(GamePrefs.PlayerLevel);
    }

    private void OnPlayerLevelChanged(int level)
    {
        // Level data is refreshed on every call, even when the effect config is unchanged.
        LevelData = PlayerLevelConfig.Instance.GetLevelData(level);

        var config = PlayerLevelConfig.Instance.GetEffectConfig(level);
        // Levels that share one effect config object skip reassignment. Because _effectConfig
        // starts null, the first non-null config is always applied.
        if (config != _effectConfig)
        {
            _effectConfig = config;
            GroundAttackEffects = config.GroundAttacks;
            AirAttackEffect = config.AirAttack;
            DoubleJumpAttackEffect = config.DoubleJumpAttack;
            ThrowAttackEffects = config.ThrowAttacks;
            SpecialSkillAttackEffects = config.SpecialSkillAttacks;
            GroundAttackDamageEffect = config.GroundAttackDamage;
            AirAttackDamageEffects = config.AirAttackDamages;
            SpecialSkillDamageEffect = config.SpecialSkillDamage;
            FireBulletEffectPrefab = config.FireBulletEffectPrefab;
        }
    }
}
