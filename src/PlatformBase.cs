/*
 * Base for platform logic. It holds the collider and an AnimationComponent, passes trigger changes
 * to it and ticks it in OnUpdate, which subclasses extend.
 */
using UnityEngine;
using System;

public class PlatformBase
{
    protected BoxCollider2D _collider;

    protected AnimationComponent _animationCmp = new AnimationComponent();

    /// <summary>
    /// Starts as an empty action, so calling it is harmless before any state sets one.
    /// </summary>
    protected Action _updateCallback = () => { };

    public BoxCollider2D Collider { get { return _collider; } set { _collider = value; } }

    public int AnimationTrigger { get { return _animationCmp.Trigger; } set { _animationCmp.Trigger = value; } }

    public virtual void OnUpdate()
    {
        _animationCmp.Update();
    }

    public virtual void OnStart()
    {
    }
}
