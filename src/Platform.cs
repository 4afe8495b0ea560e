using UnityEngine;

/// <summary>
/// A map platform of _column x _row tiles on map layer _layer, whose top-left corner is its origin.
/// It lays itself out from its inspector size when it wakes.
/// </summary>
[RequireComponent(typeof(BoxCollider2D))]
public class Platform : MonoBehaviour
{
    [SerializeField]
    protected int _column = 1;

    [SerializeField]
    protected int _row = 1;

    [SerializeField, InspectorName("Map Layer")]
    protected int _layer;

    [SerializeField]
    private bool _isOneway;

    protected BoxCollider2D _collider;

    private void Awake()
    {
        _collider = GetComponent<BoxCollider2D>();
        OnSync();
    }

    public virtual bool IsOneway()
    {
        return _isOneway;
    }

    protected virtual void OnSync()
    {
        SetCollider(_column * Configs.TileWidth, IsOneway() ? Configs.TileHeight * 0.25f : Configs.TileHeight * _row);
    }

    protected void SetCollider(float width, float height)
    {
        // The box hangs down and right from the origin, over the tiles it covers.
        ColliderHelper.Set(_collider, width, height, width * 0.5f, -height * 0.5f);
    }
}
