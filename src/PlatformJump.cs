/*
 * Platform logic that keeps three force values and picks one from a count of player contacts. Each
 * frame it ticks its animation and then runs a state callback. Entering a state swaps
 * _updateCallback. The waiting state counts down _remainWattingActionTime and then moves to the
 * jump state.
 */
using UnityEngine;
using System;

public class PlatformJump : PlatformBase
{
    private float _forceMin = 1f;
    private float _forceMax = 1f;
    private float _force = 1f;
    private float _remainWattingActionTime;
    private int count;
    public void Construct(float forceMax, float forceMin, float force, 
        float wattingActionTime, Animator animator)
    {
        _forceMax = forceMax;
        _forceMin = forceMin;
        _force = force;
        _animationCmp.Construct(animator);
    }

    public override void OnStart()
    {
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
        // OnStart sets no state, so this runs PlatformBase's empty default action until a state
        // method is called.
        _updateCallback();
    }

    private void SetUpdate(Action callback)
    {
        _updateCallback = callback;
    }

    private void OnStand()
    {
        SetUpdate(UpdateStand);
    }

    private void OnJumpPlayer()
    {

        SetUpdate(UpdateJump);
    }

    private void OnWattingActionPlayer()
    {
        SetUpdate(UpdateWaiiting);
    }

    private void UpdateStand()
    {
    }

    private void UpdateJump()
    {
        
    }

    private void UpdateWaiiting()
    {
        _remainWattingActionTime -= Time.deltaTime;
        if (_remainWattingActionTime <= 0)
        {
            OnJumpPlayer();
        }
    }

    public void CollistionEnterPlayer()
    {
        count++;
    }
    public void CollisionExitPlayer()
    {
    }

    /// <summary>
    /// A count of 0 gives _forceMin and 2 gives _forceMax. Any other count, such as 1 or 3, gives
    /// _force.
    /// </summary>
    private float GetForce(int count)
    {
        if (count == 0)
        {
            return _forceMin;
        }
        if (count == 2)
        {
            return _forceMax;
        }
        return _force;
    }
}
