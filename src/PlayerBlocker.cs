/*
 * Reports a collision only on the one horizontal side that matches Direction, and never on the top
 * or bottom. Direction starts as None, so a new blocker blocks no side until it is set.
 */
using UnityEngine;

public class PlayerBlocker : MonoBehaviour, ICollidable
{
    private HDirection _direction = HDirection.None;

    public HDirection Direction
    {
        get { return _direction; }
        set { _direction = value; }
    }

    bool ICollidable.IsCollidableLeft()
    {
        return _direction == HDirection.Left;
    }

    bool ICollidable.IsCollidableTop()
    {
        return false;
    }

    bool ICollidable.IsCollidableRight()
    {
        return _direction == HDirection.Right;
    }

    bool ICollidable.IsCollidableBottom()
    {
        return false;
    }
}
