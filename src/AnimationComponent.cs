using UnityEngine;

/// <summary>
/// Holds the current animation trigger and hands a newly set one to the animator on the next
/// Update, so states can set it from anywhere in the frame.
/// </summary>
public class AnimationComponent
{
    private Animator _animator;
    private int _trigger;
    private bool _isTriggerPending;

    public int Trigger
    {
        get { return _trigger; }
        set
        {
            _trigger = value;
            _isTriggerPending = true;
        }
    }

    public void Construct(Animator animator)
    {
        _animator = animator;
    }

    public void Update()
    {
        if (_isTriggerPending && _animator != null)
        {
            _animator.SetTrigger(_trigger);
            _isTriggerPending = false;
        }
    }
}
