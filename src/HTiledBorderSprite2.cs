/*
 * Picks each tile's sprite for a one-row border. When enabled, the end caps replace the first and
 * last column. Otherwise, in 2x mode, the two half sprites alternate by column parity, and IsOdd
 * shifts that parity. Each setter lays the tiles out again at once.
 */
using UnityEngine;

/// <summary>
/// A horizontal border Count tiles wide with optional end caps. A count of 0 hides every tile.
/// </summary>
public class HTiledBorderSprite2 : TiledSprite
{
    [SerializeField]
    private Sprite _left;

    [SerializeField]
    private Sprite _right;

    [SerializeField]
    private Sprite[] _halves2x = new Sprite[2];

    private bool _borderLeft;
    private bool _borderRight;
    private bool _is2x;
    private bool _isOdd;

    public int Count { set { ColumnCount = value; } }

    public bool BorderLeft { set { _borderLeft = value; Layout(); } }

    public bool BorderRight { set { _borderRight = value; Layout(); } }

    public bool Is2x { set { _is2x = value; Layout(); } }

    public bool IsOdd { set { _isOdd = value; Layout(); } }

    protected override Sprite GetTileSprite(int row, int column)
    {
        if (column == 0 && _borderLeft)
        {
            return _left;
        }
        // With one column and both borders on, column 0 matches the left test first, so the left
        // cap wins.
        if (column == ColumnCount - 1 && _borderRight)
        {
            return _right;
        }
        // For example, with IsOdd set, column 0 gets _halves2x[1] and column 1 gets _halves2x[0].
        return _is2x ? _halves2x[(column + (_isOdd ? 1 : 0)) % 2] : base.GetTileSprite(row, column);
    }
}
