/*
 * Shows a map item's sprite through the attached SpriteRenderer; a missing renderer leaves nothing
 * changed.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class MapItem: BaseMapItem {
    protected override void SetSprite(Sprite sprite) {
        SpriteRenderer renderer = GetComponent<SpriteRenderer>();
        if (renderer != null) {
            renderer.sprite = sprite;
        }
    }
}
