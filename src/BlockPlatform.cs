/*
 * Copies a tiled platform's size, tile mode and layer into its body, side borders and top and
 * bottom strips, then sizes its collider. OnSync overrides Platform and writes _row and _column
 * into each child renderer that is assigned. It moves the right border and bottom strip to the
 * platform's far edges. Each part gets a sorting order from its own base in SortingOrder plus a
 * shared layer offset. The Toggle attributes group the hidden booleans under _is2x, _hasBottom and
 * _hasTop in the inspector, so those hidden flags still feed the parts below.
 */
using UnityEngine;

public class BlockPlatform : Platform
{
    [Header("Sprites")]
    [SerializeField]
    protected TiledSprite2 _body;

    [SerializeField]
    protected VTiledSegmentSprite _leftBorder;

    [SerializeField]
    protected VTiledSegmentSprite _rightBorder;

    [SerializeField]
    protected HTiledBorderSprite2 _bottom;

    [SerializeField]
    protected HTiledBorderSprite2 _top;

    [SerializeField, Toggle("2x", "_isRowOdd", "Row Odd", "_isColumnOdd", "Column Odd")]
    private bool _is2x;

    [SerializeField, HideInInspector]
    private bool _isRowOdd;

    [SerializeField, HideInInspector]
    private bool _isColumnOdd;

    [Header("Border")]
    [SerializeField]
    private TiledSegment[] _leftSegments = new TiledSegment[1];

    [SerializeField]
    private TiledSegment[] _rightSegments = new TiledSegment[1];

    [Space(10)]
    [SerializeField, Toggle("Bottom", "_bottomLeft", "Left", "_bottomRight", "Right")]
    private bool _hasBottom = true;

    [SerializeField, HideInInspector]
    private bool _bottomLeft = true;

    [SerializeField, HideInInspector]
    private bool _bottomRight = true;

    [SerializeField, Toggle("Top", "_topLeft", "Left", "_topRight", "Right")]
    private bool _hasTop = true;

    [SerializeField, HideInInspector]
    private bool _topLeft = true;

    [SerializeField, HideInInspector]
    private bool _topRight = true;

    protected override void OnSync()
    {
        // Every part is shifted by this same amount, so the parts keep their order relative to
        // each other on any layer.
        int layerOffset = _layer * SortingOrder.PlatformLayerStep;

        if(_body != null)
        {
            _body.Row = _row;
            _body.Column = _column;
            _body.Is2x = _is2x;
            _body.IsRowOdd = _isRowOdd;
            _body.IsColumnOdd = _isColumnOdd;
            _body.SortingOrder = SortingOrder.Platform + layerOffset;
        }

        if(_leftBorder != null)
        {
            _leftBorder.Row = _row;
            _leftBorder.Segments = _leftSegments;
            _leftBorder.Is2x = _is2x;
            // The side borders run down the rows, so they take the row parity; the top and bottom
            // strips run across the columns and take the column parity.
            _leftBorder.IsOdd = _isRowOdd;
            _leftBorder.SortingOrder = SortingOrder.PlatformBorder + layerOffset;
        }

        if(_rightBorder != null)
        {
            _rightBorder.Row = _row;
            _rightBorder.Segments = _rightSegments;
            _rightBorder.Is2x = _is2x;
            _rightBorder.IsOdd = _isRowOdd;
            _rightBorder.SortingOrder = SortingOrder.PlatformBorder + layerOffset;
            // Placed one tile width per column to the right of the origin, so 4 columns put it at
            // 4 * TileWidth.
            _rightBorder.transform.localPosition = new Vector3(_column * Configs.TileWidth, 0, 0);
        }

        if(_bottom != null)
        {
            // Turning the bottom off sets its tile count to zero rather than unassigning the
            // strip.
            _bottom.Count = _hasBottom ? _column : 0;
            _bottom.BorderLeft = _bottomLeft;
            _bottom.BorderRight = _bottomRight;
            _bottom.Is2x = _is2x;
            _bottom.IsOdd = _isColumnOdd;
            _bottom.SortingOrder = SortingOrder.PlatformBottom + layerOffset;
            // Moved down by the full platform height so it sits under the last row, e.g. 3 rows
            // put it at -3 * TileHeight.
            _bottom.transform.localPosition = new Vector3(0, -_row * Configs.TileHeight, 0);
        }

        if(_top != null)
        {
            _top.Count = _hasTop ? _column : 0;
            _top.BorderLeft = _topLeft;
            _top.BorderRight = _topRight;
            _top.Is2x = _is2x;
            _top.IsOdd = _isColumnOdd;
            _top.SortingOrder = SortingOrder.PlatformTop + layerOffset;
        }

        // A one-way platform gets a collider a quarter tile tall. Other platforms cover every row,
        // e.g. 3 columns by 2 rows gives 3 * TileWidth by 2 * TileHeight.
        SetCollider(_column * Configs.TileWidth, IsOneway() ? Configs.TileHeight * 0.25f : Configs.TileHeight * _row);
    }
}
