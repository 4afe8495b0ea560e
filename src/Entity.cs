using UnityEngine;

/// <summary>
/// Something that can be hit. It keeps its health and takes each hit's damage off it.
/// </summary>
public class Entity : MonoBehaviour
{
    [SerializeField]
    private int _health = 1;

    public int Health { get { return _health; } }

    public bool OnDamaged(Entity sender, int damage, int force, Direction direction)
    {
        HDirection push = direction == Direction.Left ? HDirection.Left : direction == Direction.Right ? HDirection.Right : HDirection.None;
        return OnDamaged(new DamageData3(sender, damage, force, push, false));
    }

    public bool OnDamaged(Entity sender, int damage, int force, HDirection direction)
    {
        return OnDamaged(new DamageData3(sender, damage, force, direction, false));
    }

    /// <summary>
    /// A hit is taken while there is health left; the result says whether it was.
    /// </summary>
    public virtual bool OnDamaged(DamageData3 data)
    {
        if (_health <= 0)
        {
            return false;
        }
        _health = Mathf.Max(0, _health - data.Damage);
        return true;
    }
}
