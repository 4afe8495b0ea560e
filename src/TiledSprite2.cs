using UnityEngine;

/// <summary>
/// A platform body of Row x Column tiles. In 2x the texture spans 2 x 2 tiles, given as its four
/// quarters; the odd flags start the pattern on its second row or column.
/// </summary>
public class TiledSprite2 : TiledSprite
{
    [SerializeField]
    private Sprite[] _quarters2x = new Sprite[4];

    private bool _is2x;
    private bool _isRowOdd;
    private bool _isColumnOdd;

    public int Row { set { RowCount = value; } }

    public int Column { set { ColumnCount = value; } }

    public bool Is2x { set { _is2x = value; Layout(); } }

    public bool IsRowOdd { set { _isRowOdd = value; Layout(); } }

    public bool IsColumnOdd { set { _isColumnOdd = value; Layout(); } }

    protected override Sprite GetTileSprite(int row, int column)
    {
        if (!_is2x)
        {
            return base.GetTileSprite(row, column);
        }
        int quarterRow = (row + (_isRowOdd ? 1 : 0)) % 2;
        int quarterColumn = (column + (_isColumnOdd ? 1 : 0)) % 2;
        return _quarters2x[quarterRow * 2 + quarterColumn];
    }
}
