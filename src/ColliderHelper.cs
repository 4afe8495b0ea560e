/*
 * Sets a BoxCollider2D's size and offset together from four float values.
 */
using UnityEngine;

public static class ColliderHelper
{
    public static void Set(BoxCollider2D collider, float width, float height, float offsetX, float offsetY)
    {
        collider.size = new Vector2(width, height);
        collider.offset = new Vector2(offsetX, offsetY);
    }
}
