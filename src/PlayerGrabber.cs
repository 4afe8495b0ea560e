/*
 * Finds and grabs an enemy in front of the player through a state machine that swaps
 * _updateCallback between search, prepare-grab, grab, release and idle. Update must run each
 * frame. Searching scans a rectangle beside the player's collider. A stunned enemy is grabbed at
 * once, any other only after GrabTime while it stays grabbable. OnEnter rebuilds the rectangle
 * from the config and grabs the remembered enemy again immediately if the player has not turned or
 * moved since the last grab and that enemy is still in reach. Construct must run first, and Stop
 * returns to idle.
 */
using UnityEngine;
using System;

public class PlayerGrabber
{
    private Player _owner;
    private PlayerConfig _config;
    private Collider2D _collider;
    /// <summary>
    /// The current target or held enemy. It is cleared on search, on Stop and when the release
    /// cooldown ends.
    /// </summary>
    private Enemy _enemy;
    private float _time;

    private bool _isLeft;
    private Vector2 _pointA;
    private Vector2 _pointB;
    private float _offset;
    private float _distance;

    /// <summary>
    /// The direction and x position of the last grab. OnEnter compares them to decide whether to
    /// skip searching.
    /// </summary>
    private HDirection _grabDirection;
    private float _grabPosX;

    private Action _updateCallback;

    public Enemy Enemy { get { return _enemy; } }

    public void Construct(Player owner)
    {
        _owner = owner;
        _config = owner.Config;
        _collider = owner.Collider;

        _updateCallback = UpdateNothing;
    }

    public void OnEnter()
    {
        _isLeft = _owner.Direction.IsLeft();
        // The vertical band starts GrabY above the collider's bottom and is GrabHeight tall. Only
        // the x edges are recomputed during the search.
        _pointA.y = _collider.Bottom() + _config.GrabY;
        _pointB.y = _pointA.y + _config.GrabHeight;
        _offset = _config.GrabOffset;
        _distance = _config.GrabDistance;

        bool grabNow = false;
        if (_grabDirection == _owner.Direction)
        {
            // The player must be within 0.01 units horizontally of where the last grab happened.
            if (Mathf.Abs(_grabPosX - _owner.transform.position.x) < 0.01f)
            {
                if (_enemy != null && _enemy.CanBeGrabbed)
                {
                    Collider2D collider = _enemy.Collider;
                    float left;
                    float right;
                    if (_isLeft)
                    {
                        right = _collider.Left() - _offset;
                        left = right - _distance;
                    }
                    else
                    {
                        left = _collider.Right() + _offset;
                        right = left + _distance;
                    }

                    // Interval overlap test. Facing right with the collider's right edge at 2,
                    // offset 0.5 and distance 1, the reach is 2.5 to 3.5. An enemy spanning 3.2 to
                    // 4.0 passes, because 4.0 is at least 2.5 and 3.2 is at most 3.5.
                    if (collider.Right() >= left && collider.Left() <= right)
                    {
                        grabNow = true;
                    }
                }
            }
        }

        if (grabNow)
            OnGrab();
        else
            OnSearch();
    }

    public void Stop()
    {
        _enemy = null;
        _updateCallback = UpdateNothing;
    }

    public void OnPlayerDirectionChanged()
    {
        _isLeft = _owner.Direction.IsLeft();
        // Turning around drops any pending or held target and restarts the search on the new side.
        OnSearch();
    }

    public void Update()
    {
        _updateCallback();
    }

    private void OnSearch()
    {
        _enemy = null;
        _updateCallback = UpdateSearch;
    }

    private void OnPrepareGrab()
    {
        _time = _config.GrabTime;
        _updateCallback = UpdatePrepareGrab;
    }

    private void OnGrab()
    {
        _grabDirection = _owner.Direction;
        _grabPosX = _owner.transform.position.x;
        _updateCallback = UpdateGrab;

        _owner.Grab(_enemy);
    }

    /// <summary>
    /// After the GrabRepeatTime cooldown, _enemy is cleared but the state stays at release.
    /// Searching only resumes through OnEnter or OnPlayerDirectionChanged.
    /// </summary>
    public void OnRelease()
    {
        if (_enemy == null)
            return;

        _time = _config.GrabRepeatTime;
        _updateCallback = UpdateRelease;
    }

    private void UpdateSearch()
    {
        if (_isLeft)
        {
            _pointA.x = _collider.Left() - _offset;
            // Facing left, _pointB.x lies left of _pointA.x. OverlapArea accepts any two opposite
            // corners.
            _pointB.x = _pointA.x - _distance;
        }
        else
        {
            _pointA.x = _collider.Right() + _offset;
            _pointB.x = _pointA.x + _distance;
        }

        Collider2D[] colliders = Cache.Colliders;
        // Results fill the shared Cache.Colliders buffer, so at most its length is checked and any
        // further overlaps are dropped.
        int count = Physics2D.OverlapAreaNonAlloc(_pointA, _pointB, colliders);
        for (int i = 0; i < count; ++i)
        {
            Collider2D collider = colliders[i];
            if (!collider.IsEnemy())
                continue;

            Enemy enemy = collider.GetComponent<Enemy>();
            // Enemies already overlapping the player's collider are skipped. The first remaining
            // grabbable enemy is taken.
            if (!enemy.CanBeGrabbed || enemy.IsOverlap(_collider))
                continue;

            _enemy = enemy;
            if (_enemy.Stunning)
                OnGrab();
            else
                OnPrepareGrab();

            return;
        }
    }

    private void UpdatePrepareGrab()
    {
        // If the target stops being grabbable during the wait, the search starts over.
        if (!_enemy.CanBeGrabbed)
        {
            OnSearch();
            return;
        }

        _time -= Time.deltaTime;
        if (_time <= 0)
        {
            OnGrab();
        }
    }

    private void UpdateGrab()
    {
    }

    private void UpdateRelease()
    {
        // The _time > 0 guard makes the countdown, and clearing _enemy, happen only once.
        if (_time > 0)
        {
            _time -= Time.deltaTime;
            if (_time <= 0)
            {
                _enemy = null;
            }
        }

    }

    private void UpdateNothing()
    {
    }

    public void OnDrawGizmos()
    {
        // Draws the last search rectangle in semitransparent blue.
        GizmosHelper.FillRect(_pointA.x, _pointA.y, _pointB.x, _pointB.y, MyColor.Blue.Semitransparent());
    }
}
