using DG.Tweening;
using UnityEngine;

public static class ExtensionMethods
{
    public static bool IsPlayer(this Collider2D col)
    {
        return col.CompareTag("Player");
    }

    /// <summary>
    /// Width in world units.
    /// </summary>
    public static float GetWidth(this Sprite sprite)
    {
        return sprite.rect.width / sprite.pixelsPerUnit;
    }

    public static void SetScaleX(this Transform t, float x)
    {
        Vector3 scale = t.localScale;
        scale.x = x;
        t.localScale = scale;
    }

    public static T GetOrAddComponent<T>(this GameObject go) where T : Component
    {
        T component = go.GetComponent<T>();
        return component != null ? component : go.AddComponent<T>();
    }

    public static ColorController GetColorController(this Transform t)
    {
        return t.gameObject.GetOrAddComponent<ColorController>();
    }

    /// <summary>
    /// Instantiates the prefab at a world position, with no parent.
    /// </summary>
    public static GameObject Create(this GameObject prefab, Vector3 position)
    {
        return Object.Instantiate(prefab, position, prefab.transform.rotation);
    }

    public static void SafeKill(this Tween tween)
    {
        if (tween != null)
        {
            tween.Kill();
        }
    }

    /// <summary>
    /// Parses a decimal string, or gives the default when it is no number.
    /// </summary>
    public static long ToLong(this string s, long defaultValue)
    {
        long value;
        return long.TryParse(s, out value) ? value : defaultValue;
    }

    public static T Last<T>(this T[] array)
    {
        return array[array.Length - 1];
    }

    /// <summary>
    /// The element at index, or the default when the array has none there.
    /// </summary>
    public static T Get<T>(this T[] array, int index)
    {
        return index >= 0 && index < array.Length ? array[index] : default;
    }
}
