/*
 * Holds the tuning for one kind of soldier enemy as an editable asset: stats, detect ranges,
 * timings and chances for each behaviour state, plus nested walk and roll attack settings. Ranged
 * and chance values are stored as RangedFloat or 0–100 floats and turned into a value through
 * Random on every property read, while plain floats pass through unchanged. The Create methods
 * then build a fresh state Agent for a given Soldier, binding it through Construct before handing
 * it back.
 */
using System;
using UnityEngine;

/// <summary>
/// Serializable so Unity edits and saves it inline inside the SoldierConfig field that holds it; it
/// has no asset of its own.
/// </summary>
[Serializable]
public class WalkAttackData {
    [SerializeField] private SoundID _soundID;
    /// <summary>
    /// Range limits the Inspector slider to 0–100; every read of RandomDash calls Random on this
    /// value again, so read it once if one decision must be reused.
    /// </summary>
    [SerializeField][Range(0, 100)][Tooltip("Dash or walk attack when PC in attack range")] private float _dashChance = 0f;
    [SerializeField][Tooltip("Max distance to attack")] private float _distance = 1f;
    [SerializeField] private float _speed = 1f;

    /// <summary>
    /// The dash distance defaults to 3 times Configs.TileWidth; like every initializer here it only
    /// seeds new objects, while saved assets keep their stored value.
    /// </summary>
    [Header("Dash")]
    [SerializeField] private float _dashDistance = 3f * Configs.TileWidth;
    [SerializeField] private float _dashSpeed = 5f;
    [SerializeField] [MinMaxRange(0, 10)] private RangedFloat _dashRate = new RangedFloat(1);

    [Header("Jump")]
    [SerializeField] private Parabola2 _jumpParabola;
    /// <summary>
    /// Has no initializer, unlike the other ranges here, so it starts from RangedFloat's default
    /// value.
    /// </summary>
    [SerializeField] [MinMaxRange(0, 10)] private RangedFloat _jumpPrepareTime;
    [SerializeField] [MinMaxRange(0, 10)] private RangedFloat _jumpRate = new RangedFloat(1);
    [SerializeField] private GameObject _jumpBullet;
    [SerializeField] private GameObject _jumpBulletEffect;
    /// <summary>
    /// Read through RandomJump, which like RandomDash rolls again on each access.
    /// </summary>
    [SerializeField][Range(0, 100)][Tooltip("Jump or walk attack when PC in attack range")] private float _jumpChance = 0f;

    public SoundID SoundID { get { return _soundID; } }
    public float Distance { get { return _distance; } }
    public float Speed { get { return _speed; } }

    public float DashDistance { get { return _dashDistance; } }
    public float DashSpeed { get { return _dashSpeed; } }
    public float DashRate { get { return _dashRate.Random; } }
    public bool RandomDash { get { return _dashChance.Random(); } }

    public Parabola2 JumpParabola { get { return _jumpParabola; } }
    public float JumpPrepareTime { get { return _jumpPrepareTime.Random; } }
    public float JumpRate { get { return _jumpRate.Random; } }
    public GameObject JumpBullet { get { return _jumpBullet; } }
    public GameObject JumpBulletEffect { get { return _jumpBulletEffect; } }
    public bool RandomJump { get { return _jumpChance.Random(); } }
}

/// <summary>
/// Roll attack settings, nested the same way; the Range attribute keeps both timings between 0 and
/// 10 in the Inspector.
/// </summary>
[Serializable]
public class RollAttackData {
    [SerializeField] [Range(0, 10)] private float _groundTime = 1;
    [SerializeField] [Range(0, 10)] private float _barrelTime = 1;
    [SerializeField] private float _speed = 1f;
    [SerializeField] private float _jumpSpeed = 1f;
    [SerializeField] private GameObject _bullet;
    [SerializeField] private GameObject _bulletEffect;

    public float GroundTime { get { return _groundTime; } }
    public float BarrelTime { get { return _barrelTime; } }
    public float Speed { get { return _speed; } }
    public float JumpSpeed { get { return _jumpSpeed; } }
}

/// <summary>
/// Being a ScriptableObject, one asset of this type can be referenced by many soldiers; members
/// read through it give the asset's values, not per-soldier copies.
/// </summary>
public class SoldierConfig : ScriptableObject {
    /// <summary>
    /// Static, so it is shared by all configs and not shown or saved by the Inspector, which skips
    /// static fields.
    /// </summary>
    public static readonly Parabola2 FallParabola = new Parabola2(3f, 3f, 4f);

    [SerializeField] private EnemyType _enemyType = EnemyType.None;
    [SerializeField] private int _totalHP = 1;
    [SerializeField] private int _weight = 1;
    [SerializeField] private AttackRange _attackRange;

    [Header("Idle")]
    [SerializeField] private DetectRange _idleDetectRange;
    [SerializeField][MinMaxRange(0, 10)] private RangedFloat _idleStandTime = new RangedFloat(1);

    [Header("Patrol")]
    [SerializeField] private DetectRange _patrolDetectRange;
    [SerializeField][MinMaxRange(0, 10)] private RangedFloat _patrolWidth = new RangedFloat(1);
    [SerializeField] private float _patrolSpeed = 1;
    /// <summary>
    /// Per the tooltip, chooses between searching and turning about when the soldier stands; read
    /// through PatrolRandomSearch.
    /// </summary>
    [SerializeField][Range(0, 100)][Tooltip("Search or turn about when stand")] private float _patrolSearchChance = 50f;

    [Header("Chase")]
    [SerializeField] private DetectRange _chaseDetectRange;
    /// <summary>
    /// Both chase chances default to 100, the top of the slider.
    /// </summary>
    [SerializeField][Range(0, 100)] private float _chaseJumpChance = 100f;
    [SerializeField][Range(0, 100)] private float _chaseAttackChance = 100f;
    [SerializeField] private Parabola2 _chaseParabola;

    /// <summary>
    /// The attack type chooses which Agent class CreateAttack builds.
    /// </summary>
    [Header("Attack")]
    [SerializeField] private EnemyAttackType _attackType;
    [SerializeField] [MinMaxRange(0, 10)] private RangedFloat _attackRate = new RangedFloat(1);
    [SerializeField] [MinMaxRange(0, 10)] private RangedFloat _attackAttackTime = new RangedFloat(1);
    /// <summary>
    /// A plain float, so AttackBulletTime returns it unchanged, unlike the rolled attack rate and
    /// attack time above.
    /// </summary>
    [SerializeField] private float _attackBulletTime = 0.1f;
    [SerializeField] private SoundID _attackSoundID;
    [SerializeField] private GameObject _attackBullet;
    [SerializeField] private GameObject _attackBulletEffect;
    /// <summary>
    /// The prepare, walk and roll settings each belong to one attack type; CreateAttack decides
    /// which of their agents is built.
    /// </summary>
    [SerializeField] private PrepareAttackData _prepareAttack;
    [SerializeField] private WalkAttackData _walkAttack;
    [SerializeField] private RollAttackData _rollAttack;

    [Header("Search")]
    [SerializeField] private DetectRange _searchDetectRange;
    [SerializeField] [MinMaxRange(0, 10)] private RangedFloat _searchTime = new RangedFloat(1);
    /// <summary>
    /// Per the tooltip, decides between joke and chase when the player enters the detect range;
    /// read via SearchRandomJoke.
    /// </summary>
    [SerializeField] [Range(0, 100)][Tooltip("Joke (move) or chase when PC enter detect range")] private float _searchJokeChance = 50f;

    [Header("Joke")]
    [SerializeField] [MinMaxRange(0, 10)] private RangedFloat _jokeTime = new RangedFloat(1);
    [SerializeField] [MinMaxRange(0, 10)] private RangedFloat _jokeWidth = new RangedFloat(1);
    [SerializeField] private float _jokeSpeed = 1f;
    [SerializeField] [Range(0, 100)][Tooltip("Idle or move")] private float _jokeIdleChance = 50f;

    [Header("Stun")]
    [SerializeField] private float _stunTime = 1f;
    [SerializeField] private SoundID _stunSoundID;

    [Header("Fall Down")]
    [SerializeField] private Parabola2 _fallDownParabola;
    [SerializeField] private float _fallDownSlideDistance = 1;
    [SerializeField] private float _fallDownSlideSpeed = 3f;

    [Header("Stand Up")]
    [SerializeField] private float _standUpDelayTime = 1f;

    /// <summary>
    /// Per the tooltip, the reset chance picks attack or joke on reset; read via ResetRandomAttack.
    /// </summary>
    [Header("Reset")]
    [SerializeField] [Range(0, 100)][Tooltip("Attack or joke when reset")] private float _resetAttackChance = 50f;

    [Space(10)]
    [SerializeField] private EnemyItem _item;

    #region Properties
    public EnemyType EnemyType { get { return _enemyType; } }
    public int TotalHP { get { return _totalHP; } }
    public int Weight { get { return _weight; } }
    public AttackRange AttackRange { get { return _attackRange; } }
    /// <summary>
    /// An auto-property with no serialized field behind it, so it is not saved with the asset and
    /// holds 0 until something sets it at run time.
    /// </summary>
    public int JumpId { get; set; }
    public EnemyItem Item { get { return _item; } }

    public DetectRange IdleDetectRange { get { return _idleDetectRange; } }
    /// <summary>
    /// Each Random-backed property here calls Random on every access, so two reads of the same
    /// property may differ; keep the result when a state needs a single value.
    /// </summary>
    public float IdleStandTime { get { return _idleStandTime.Random; } }

    public DetectRange PatrolDetectRange { get { return _patrolDetectRange; } }
    public float PatrolWidth { get { return _patrolWidth.Random; } }
    public float PatrolSpeed { get { return _patrolSpeed; } }
    public bool PatrolRandomSearch { get { return _patrolSearchChance.Random(); }}

    public DetectRange ChaseDetectRange { get { return _chaseDetectRange; } }
    public Parabola2 ChaseParabola { get { return _chaseParabola; } }
    public bool ChaseRandomJump { get { return _chaseJumpChance.Random(); } }
    public bool ChaseRandomAttack { get { return _chaseAttackChance.Random(); } }

    public EnemyAttackType AttackType { get { return _attackType; } }
    public float AttackRate { get { return _attackRate.Random; } }
    public float AttackAttackTime { get { return _attackAttackTime.Random; } }
    public float AttackBulletTime { get { return _attackBulletTime; } }
    public SoundID AttackSoundID { get { return _attackSoundID; } }
    public GameObject AttackBullet { get { return _attackBullet; } }
    public GameObject AttackBulletEffect { get { return _attackBulletEffect; } }
    public PrepareAttackData PrepareAttackData { get { return _prepareAttack; } }
    public WalkAttackData WalkAttackData { get { return _walkAttack; } }
    public RollAttackData RollAttackData { get { return _rollAttack; } }

    public DetectRange SearchDetectRange { get { return _searchDetectRange; } }
    public float SearchTime { get { return _searchTime.Random; } }
    public bool SearchRandomJoke { get { return _searchJokeChance.Random(); } }

    public float JokeTime { get { return _jokeTime.Random; } }
    public float JokeWidth { get { return _jokeWidth.Random; } }
    public float JokeSpeed { get { return _jokeSpeed; } }
    public bool JokeRandomIdle { get { return _jokeIdleChance.Random(); } }

    public float StunTime { get { return _stunTime; } }
    public SoundID StunSoundID { get { return _stunSoundID; } }

    public Parabola2 FallDownParabola { get { return _fallDownParabola; } }
    public float FallDownSlideDistance { get { return _fallDownSlideDistance; } }
    public float FallDownSlideSpeed { get { return _fallDownSlideSpeed; } }

    public float StandUpDelayTime { get { return _standUpDelayTime; } }

    public bool ResetRandomAttack { get { return _resetAttackChance.Random(); } }
    #endregion

    #region Create methods
    /// <summary>
    /// Every Create method makes a new Agent per call, so no two soldiers or calls share one;
    /// Construct binds it to owner before it is returned.
    /// </summary>
    public Agent CreateIdle(Soldier owner) {
        var agent = new Idle();
        agent.Construct(owner);
        return agent;
    }

    public Agent CreatePatrol(Soldier owner) {
        var agent = new Patrol();
        agent.Construct(owner);
        return agent;
    }

    public Agent CreateChase(Soldier owner) {
        var agent = new Chase();
        agent.Construct(owner);
        return agent;
    }

    /// <summary>
    /// Always builds the plain Attack, whatever _attackType says, while CreateAttack follows it.
    /// </summary>
    public Agent CreateNormalAttack(Soldier owner) {
        var agent = new Attack();
        agent.Construct(owner);
        return agent;
    }

    /// <summary>
    /// Maps _attackType to Attack, PrepareAttack, WalkAttack or RollAttack; _attackType must be one
    /// of these four, since any other value reaches Construct with agent still null.
    /// </summary>
    public Agent CreateAttack(Soldier owner) {
        Agent agent = null;
        if (_attackType == EnemyAttackType.Normal) {
            agent = new Attack();
        } else if (_attackType == EnemyAttackType.Prepare) {
            agent = new PrepareAttack();
        } else if (_attackType == EnemyAttackType.Walk) {
            agent = new WalkAttack();
        } else if (_attackType == EnemyAttackType.Roll) {
            agent = new RollAttack();
        }
        agent.Construct(owner);
        return agent;
    }

    public Agent CreateSearch(Soldier owner) {
        var agent = new Search();
        agent.Construct(owner);
        return agent;
    }

    public Agent CreateJoke(Soldier owner) {
        var agent = new Joke();
        agent.Construct(owner);
        return agent;
    }

    public Agent CreateStun(Soldier owner) {
        var agent = new Stun();
        agent.Construct(owner);
        return agent;
    }

    public Agent CreateFall(Soldier owner) {
        var agent = new Fall();
        agent.Construct(owner);
        return agent;
    }

    public Agent CreateFallDown(Soldier owner) {
        var agent = new FallDown();
        agent.Construct(owner);
        return agent;
    }

    public Agent CreateStandUp(Soldier owner) {
        var agent = new StandUp();
        agent.Construct(owner);
        return agent;
    }

    public Agent CreateDie(Soldier owner) {
        var agent = new Die();
        agent.Construct(owner);
        return agent;
    }

    /// <summary>
    /// Grabbed, Throwed and Burned follow the same pattern and have no dedicated fields in this
    /// asset.
    /// </summary>
    public Agent CreateGrabbed(Soldier owner) {
        var agent = new Grabbed();
        agent.Construct(owner);
        return agent;
    }

    public Agent CreateThrowed(Soldier owner) {
        var agent = new Throwed();
        agent.Construct(owner);
        return agent;
    }    

    public Agent CreateBurned(Soldier owner) {
        var agent = new Burned();
        agent.Construct(owner);
        return agent;
    }    
    #endregion
}
