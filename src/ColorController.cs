using UnityEngine;

/// <summary>
/// Sets the alpha of every sprite under its object, keeping each sprite's own colour.
/// </summary>
public class ColorController : MonoBehaviour
{
    public void SetAlpha(float a)
    {
        foreach (SpriteRenderer sprite in GetComponentsInChildren<SpriteRenderer>(true))
        {
            Color color = sprite.color;
            color.a = a;
            sprite.color = color;
        }
    }
}
