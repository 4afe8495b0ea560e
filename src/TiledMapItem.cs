/*
 * Shows a map item's sprite through its TiledSprite component, skipping the assignment when none
 * is found.
 */
using UnityEngine;

[RequireComponent(typeof(TiledSprite))]
public class TiledMapItem: BaseMapItem {
    protected override void SetSprite(Sprite sprite) {
        TiledSprite renderer = GetComponent<TiledSprite>();
        if (renderer != null) {
            renderer.Sprite = sprite;
        }
    }
}
