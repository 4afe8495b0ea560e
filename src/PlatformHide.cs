/*
 * Runs a timed loop for a platform. It is shown with its collider on, then blinks, then is hidden
 * with its collider off, then is shown again. Entering a state sets an animation trigger, resets
 * that state's countdown and swaps _updateCallback to that state's updater. OnUpdate calls the
 * updater every frame after ticking the animation. Collider must be assigned before OnStart.
 */
using UnityEngine;
using System;

public class PlatformHide: PlatformBase
{
    private float _showTime = 1f;
    private float _hideTime = 1f;
    private float _blinkTime = 1f;
    private float _remainBlinkTime;
    private float _remainShowTime;
    private float _remainHideTime;
    /// <summary>
    /// The blink time comes second, between the show and hide times.
    /// </summary>
    public void Construct(float showTime, float blinkTime, float hideTime, Animator animator)
    {
        _showTime = showTime;
        _hideTime = hideTime;
        _blinkTime = blinkTime;
        _animationCmp.Construct(animator);
    }

    public override void OnStart()
    {
        OnShow();
    }

    private void SetUpdate(Action callback)
    {
        _updateCallback = callback;
    }

    #region override
    public override void OnUpdate()
    {
        base.OnUpdate();
        _updateCallback();
    }
    #endregion

    #region State
    private void OnShow()
    {
        Collider.enabled = true;
        AnimationTrigger = TriggerHelper.Appear;
        _remainShowTime = _showTime;
        SetUpdate(UpdateShow);
    }

    private void OnHide()
    {
        Collider.enabled = false;
        AnimationTrigger = TriggerHelper.Disappear;
        _remainHideTime = _hideTime;
        SetUpdate(UpdateHide);
    }

    /// <summary>
    /// The collider stays enabled, so the platform is still solid while it blinks.
    /// </summary>
    private void OnBlink()
    {
        AnimationTrigger = TriggerHelper.Blink;
        _remainBlinkTime = _blinkTime;
        SetUpdate(UpdateBlink);
    }
    #endregion

    #region UpdateState
    private void UpdateShow()
    {
        _remainShowTime -= Time.deltaTime;
        // With a show time of 1 at 60 frames per second, this fires after about 60 frames. Any
        // overshoot below zero is discarded, because the next state resets its own timer.
        if (_remainShowTime <= 0)
        {
            OnBlink();
        }
    }

    private void UpdateBlink()
    {
        _remainBlinkTime -= Time.deltaTime;
        if (_remainBlinkTime <= 0)
        {
            OnHide();
        }
    }

    private void UpdateHide()
    {
        _remainHideTime -= Time.deltaTime;
        if (_remainHideTime <= 0)
        {
            OnShow();
        }
    }
    #endregion


}
