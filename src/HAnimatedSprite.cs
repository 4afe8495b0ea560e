using UnityEngine;

/// <summary>
/// A strip of tiles Width wide that scrolls sideways by Offset world units, its tiles wrapping round
/// so the strip keeps its width.
/// </summary>
public class HAnimatedSprite : TiledSprite
{
    private float _offset;

    public float Width { set { ColumnCount = Mathf.CeilToInt(value / Configs.TileWidth); } }

    public float Offset
    {
        get { return _offset; }
        set { _offset = value; Layout(); }
    }

    protected override Vector3 GetTilePosition(int row, int column)
    {
        Vector3 position = base.GetTilePosition(row, column);
        position.x = Mathf.Repeat(position.x + _offset, ColumnCount * Configs.TileWidth);
        return position;
    }
}
