/*
 * Layout walks rows, then columns, and hands the i-th tile to child i. It asks the overridable
 * GetTileSprite for each tile's sprite and places the tile by the tile size from Configs.
 * Subclasses change the counts through the protected properties and can override sprite choice or
 * placement.
 */
using UnityEngine;

/// <summary>
/// Lays out a grid of tiles, one child sprite per tile, from the top-left corner of its object.
/// Each setter lays the grid out again, reusing the tiles it made and hiding the rest.
/// </summary>
public class TiledSprite : MonoBehaviour
{
    [SerializeField]
    private Sprite _sprite;

    [SerializeField]
    private int _row = 1;

    [SerializeField]
    private int _column = 1;

    [SerializeField]
    private int _sortingOrder;

    private Color _color = Color.white;

    public Sprite Sprite { get { return _sprite; } set { _sprite = value; Layout(); } }

    public int SortingOrder { get { return _sortingOrder; } set { _sortingOrder = value; Layout(); } }

    public Color Color { set { _color = value; Layout(); } }

    /// <summary>
    /// Each setter lays out again immediately, so setting rows and then columns lays out twice.
    /// </summary>
    protected int RowCount { get { return _row; } set { _row = value; Layout(); } }

    protected int ColumnCount { get { return _column; } set { _column = value; Layout(); } }

    private void Awake()
    {
        Layout();
    }

    protected virtual Sprite GetTileSprite(int row, int column)
    {
        return _sprite;
    }

    protected void Layout()
    {
        // The index runs row by row: in a 2-column grid, row 1 column 0 is child 2.
        int index = 0;
        for (int row = 0; row < _row; row++)
        {
            for (int column = 0; column < _column; column++)
            {
                SpriteRenderer tile = GetTile(index++);
                tile.transform.localPosition = GetTilePosition(row, column);
                tile.sprite = GetTileSprite(row, column);
                tile.sortingOrder = _sortingOrder;
                tile.color = _color;
            }
        }
        for (; index < transform.childCount; index++)
        {
            transform.GetChild(index).gameObject.SetActive(false);
        }
    }

    private SpriteRenderer GetTile(int index)
    {
        // Every existing child is treated as a tile, so each child at an index reached must carry
        // a SpriteRenderer.
        if (index < transform.childCount)
        {
            Transform child = transform.GetChild(index);
            child.gameObject.SetActive(true);
            return child.GetComponent<SpriteRenderer>();
        }
        SpriteRenderer tile = new GameObject("Tile").AddComponent<SpriteRenderer>();
        // Passing false keeps the new tile's local transform unchanged under its parent, instead
        // of preserving its world position.
        tile.transform.SetParent(transform, false);
        return tile;
    }

    protected virtual Vector3 GetTilePosition(int row, int column)
    {
        // Tile centres: row 0 column 1 sits at (1.5 × TileWidth, −0.5 × TileHeight), so the grid
        // grows right and down from the object's origin.
        return new Vector3((column + 0.5f) * Configs.TileWidth, -(row + 0.5f) * Configs.TileHeight, 0);
    }
}
