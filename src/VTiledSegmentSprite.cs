/*
 * Each row picks its sprite from a segment, and setting the segments, 2x or odd flag lays the
 * tiles out again.
 */
using UnityEngine;

/// <summary>
/// A vertical border Row tiles tall, taking its segments in turn from the top.
/// </summary>
public class VTiledSegmentSprite : TiledSprite
{
    private TiledSegment[] _segments = new TiledSegment[0];
    private bool _is2x;
    private bool _isOdd;

    public int Row { set { RowCount = value; } }

    public TiledSegment[] Segments { set { _segments = value; Layout(); } }

    public bool Is2x { set { _is2x = value; Layout(); } }

    public bool IsOdd { set { _isOdd = value; Layout(); } }

    protected override Sprite GetTileSprite(int row, int column)
    {
        if (_segments == null || _segments.Length == 0)
        {
            return base.GetTileSprite(row, column);
        }
        // Segments repeat down the rows: with three segments, row 4 uses segment 1.
        TiledSegment segment = _segments[row % _segments.Length];
        // The odd flag shifts which 2x half a row takes: row 4 with IsOdd gives 5, so half 1. A
        // null segment leaves the tile empty.
        return segment == null ? null : segment.GetSprite(_is2x, row + (_isOdd ? 1 : 0));
    }
}
