using System.Collections.Generic;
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

    /// <summary>
    /// Moves the transform up (down when dy is negative) in world space.
    /// </summary>
    public static void TranslateY(this Transform t, float dy)
    {
        t.position += new Vector3(0f, dy, 0f);
    }

    public static void SetLocalPositionY(this Transform t, float y)
    {
        Vector3 position = t.localPosition;
        position.y = y;
        t.localPosition = position;
    }

    /// <summary>
    /// Mirrors the transform, with its children, through the sign of its x scale.
    /// </summary>
    public static void SetFlipX(this Transform t, bool flip)
    {
        float x = Mathf.Abs(t.localScale.x);
        t.SetScaleX(flip ? -x : x);
    }

    public static bool IsPlatform(this Collider2D col)
    {
        return col.CompareTag("Platform");
    }

    /// <summary>
    /// Shuffles in place (Fisher-Yates).
    /// </summary>
    public static void Shuffle<T>(this IList<T> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            T tmp = list[i];
            list[i] = list[j];
            list[j] = tmp;
        }
    }

    public static int Sign(this HDirection direction)
    {
        return direction == HDirection.Left ? -1 : direction == HDirection.Right ? 1 : 0;
    }

    public static HDirection Reverse(this HDirection direction)
    {
        return direction == HDirection.Left ? HDirection.Right : direction == HDirection.Right ? HDirection.Left : HDirection.None;
    }
}
