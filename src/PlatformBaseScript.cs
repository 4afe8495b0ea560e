/*
 * MonoBehaviour that builds in Start the platform logic object chosen by _type, then ticks it from
 * Update. TimeHide and CollisionHide get a PlatformHide or a PlatformCollisionHide fed the three
 * timing fields. Jump gets a PlatformJump fed the force and wait fields. Both kinds share the
 * child Animator.
 */
using UnityEngine;

public class PlatformBaseScript : MonoBehaviour
{
    [SerializeField]
    private HideType _type;
    private BoxCollider2D _collider;
    private Animator _animator;
    private PlatformBase _hide;
    [SerializeField]
    private float _visibleTime = 1f;
    [SerializeField]
    private float _preUnVisibleTime = 1f;
    [SerializeField]
    private float _unVisibleTime = 1f;

    [SerializeField]
    private float _forceMin = 1f;
    [SerializeField]
    private float _forceMax = 1f;
    [SerializeField]
    private float _force = 1f;
    [SerializeField]
    private float _wattingActionTime = 1f;
    private void Start()
    {
        _animator = GetComponentInChildren<Animator>();
        _collider = GetComponent<BoxCollider2D>();
        if (_type == HideType.TimeHide || _type == HideType.CollisionHide)
        {
            PlatformHide hide = _type == HideType.CollisionHide ? new PlatformCollisionHide() : new PlatformHide();
            // The argument order matters. Visible, pre-unvisible and unvisible map to
            // PlatformHide's show, blink and hide times.
            hide.Construct(_visibleTime, _preUnVisibleTime, _unVisibleTime, _animator);
            // Only hide platforms receive the collider. PlatformHide needs it set before OnStart,
            // which enables it.
            hide.Collider = _collider;
            _hide = hide;
        }
        else if (_type == HideType.Jump)
        {
            PlatformJump jump = new PlatformJump();
            jump.Construct(_forceMax, _forceMin, _force, _wattingActionTime, _animator);
            _hide = jump;
        }
        _hide.OnStart();
    }

    private void Update()
    {
        _hide.OnUpdate();
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.IsPlayer() && _type == HideType.Jump)
        {

        }
    }
}
