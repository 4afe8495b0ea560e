/*
 * Holds the tuning values for one kind of bird enemy as a ScriptableObject asset. The values are
 * grouped by behaviour: flying, wandering, chasing, engaging, attacking, bombing, dropping, being
 * grabbed, standing up, being thrown, stun and joke. They are edited in the Inspector through
 * private serialized fields and read by other code only through the read-only properties below.
 * The class also has gizmo helpers that draw its detect and attack ranges, wander rectangles and
 * lines relative to a transform or points the caller passes in.
 */
using System;
using UnityEngine;

public class BirdConfig: ScriptableObject {
    /// <summary>
    /// The Header and Space attributes only group fields in the Inspector and do not change
    /// behaviour.
    /// </summary>
    [Header("General")]
    [SerializeField] int _totalHealth = 4;
    [SerializeField] int _weight = 1;
    /// <summary>
    /// These initial values apply to newly created assets; values saved in an existing asset
    /// override them.
    /// </summary>
    [SerializeField] Parabola2 _fallParabola = new Parabola2(1.5f, 1.5f, 2.5f);

    [Space(10)]
    [SerializeField] EnemyItem _item;

    [Header("Fly")]
    [SerializeField] float _flyRadius = 2;
    [SerializeField] float _flySpeed = 1;

    [Header("Wander")]
    [SerializeField] int _wanderSpeed;
    /// <summary>
    /// This field is read through WanderDetectRange and is also drawn directly by DrawGizmos.
    /// </summary>
    [SerializeField] DetectRange wanderDetectRange;
    [SerializeField] Vector2 _wanderArea;
    [SerializeField] float _wanderIdleTime;

    [Header("Chase")]
    [SerializeField] float _chaseSpeed;
    [SerializeField] float _chaseStopTime;
    [SerializeField] float _chaseGiveUpTime;
    [SerializeField] float _chasePadding;

    [Header("Engage")]
    [SerializeField] float _engageSpeed;
    [SerializeField] Vector2 _engagePadding;

    [Header("Attack")]
    [SerializeField] GameObject _attackFx;
    [SerializeField] float _attackRate;
    [SerializeField] GameObject _bulletPrefab;
    [SerializeField] AttackRange _attackRange;

    [Header("Bombing")]
    [SerializeField] bool _carryBomb;
    [SerializeField] int _carryWeight;
    [SerializeField] float _carryBombSpeed;
    [SerializeField] float _lockTime;
    [SerializeField] DetectRange _bombingDetectRange;
    [SerializeField] Sprite _bombSprite;
    [SerializeField] [MinMaxRange(0, 20)]
    RangedFloat _bombingHeightRange;

    [Header("Drop")]
    [SerializeField] GameObject _dropBulletFake;
    [SerializeField] GameObject _dropBullet;
    [SerializeField] GameObject _dropEffect;
    [SerializeField] Vector3 _dropPadding;
    [SerializeField] float _dropIdle;

    [Header("Grabbed")]
    [SerializeField] Vector3 _grabbedPadding;
    [SerializeField] float _grabbedSpeed;

    [Header("Stand Up")]
    [SerializeField] float _standUpDelay;

    [Header("Throwed")]
    [SerializeField] float _slideDistance = 1;

    [Header("Stun")]
    [SerializeField] float _stunDuration;

    [Header("Joke")]
    [SerializeField] [Range(0, 1)] float _jokeChance = 0.3f;

    /// <summary>
    /// This field has no header of its own, so it appears under the Joke group in the Inspector,
    /// but it is exposed as AttackTime.
    /// </summary>
    [SerializeField] float _bulletTime = 0.5f;

    public int TotalHealth => _totalHealth;
    public int Weight => _weight;
    public Parabola2 FallParabola => _fallParabola;
    public EnemyItem Item => _item;
    public float FlyRadius => _flyRadius;
    public float FlySpeed => _flySpeed;
    public float ChaseSpeed => _chaseSpeed;
    /// <summary>
    /// Some property names differ from their fields: this one returns _chaseStopTime.
    /// </summary>
    public float ChaseIdle => _chaseStopTime;
    public float ChaseGiveUpTime => _chaseGiveUpTime;
    public float ChasePadding => _chasePadding;
    public float EngageSpeed => _engageSpeed;
    public Vector2 EngagePadding => _engagePadding;
    public GameObject AttackFx => _attackFx;
    public float AttackRate => _attackRate;
    public AttackRange AttackRange => _attackRange;
    public float AttackTime => _bulletTime;
    public GameObject BulletPrefab => _bulletPrefab;
    public float StunDuration => _stunDuration;
    /// <summary>
    /// The serialized value is an int and is widened to float here.
    /// </summary>
    public float WanderSpeed => _wanderSpeed;
    public DetectRange WanderDetectRange => wanderDetectRange;
    public Vector2 WanderArea => _wanderArea;
    public float WanderIdleTime => _wanderIdleTime;
    public float StandUpDelay => _standUpDelay;
    public float SlideDistance => _slideDistance;
    public float JokeChance => _jokeChance;

    //Bombing
    public int CarryWeight => _carryWeight;
    public bool CarryBomb => _carryBomb;
    public float LockTime => _lockTime;
    public RangedFloat BombingHeightRange => _bombingHeightRange;
    public float CarryBombSpeed => _carryBombSpeed;
    public DetectRange BombingDetectRange => _bombingDetectRange;
    public Sprite BombSprite => _bombSprite;

    public GameObject DropFakeBullet => _dropBulletFake;
    public GameObject DropBullet => _dropBullet;
    public GameObject DropEffect => _dropEffect;
    public Vector3 DropPadding => _dropPadding;
    public float DropIdle => _dropIdle;

    //Grabbed
    public Vector3 GrabbedPadding => _grabbedPadding;
    public float GrabbedSpeed => _grabbedSpeed;

    /// <summary>
    /// The wander detect range and the attack range are always drawn, but the bombing detect range
    /// is drawn only when this bird carries a bomb.
    /// </summary>
    public void DrawGizmos(Transform transform) {
        GizmosHelper.DrawDetectRange(transform, wanderDetectRange, MyColor.Detect);
        GizmosHelper.DrawAttackRange(transform, _attackRange, MyColor.Attack);

        if (_carryBomb) 
            GizmosHelper.DrawDetectRange(transform, _bombingDetectRange, MyColor.ChaseAttack);
    }

    /// <summary>
    /// minPos and maxPos are opposite corners and only their x and y are used; for example, (0,0)
    /// and (4,2) give a 4 by 2 yellow rectangle.
    /// </summary>
    public void DrawWanderRange(Vector2 minPos, Vector2 maxPos) => 
        GizmosHelper.DrawRect(minPos.x, minPos.y, maxPos.x, maxPos.y, Color.yellow);

    /// <summary>
    /// The z of both points is ignored, and with circleEnd true a red point marks endPos whatever
    /// colour the line uses.
    /// </summary>
    public void DrawLine(Vector3 startPos, Vector3 endPos, Color color, bool circleEnd = false) {
        GizmosHelper.DrawLine(startPos.x, startPos.y, endPos.x, endPos.y, color);
        if (circleEnd) GizmosHelper.DrawPoint(endPos, Color.red);
    }
}
