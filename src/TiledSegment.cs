using System;
using UnityEngine;

/// <summary>
/// One piece of a vertical border: a one-tile sprite, and the two halves of its 2x sprite.
/// </summary>
[Serializable]
public class TiledSegment
{
    [SerializeField]
    private Sprite _sprite;

    [SerializeField]
    private Sprite[] _halves2x = new Sprite[2];

    public Sprite GetSprite(bool is2x, int index)
    {
        return is2x ? _halves2x[index % 2] : _sprite;
    }
}
