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
    /// Runs the action on the object over the coming frames, then calls onComplete. The one caller's
    /// flag tells nothing of its meaning, so it changes nothing.
    /// </summary>
    public static void PlayAction(this GameObject go, BaseAction action, System.Action onComplete, bool flag)
    {
        go.AddComponent<ActionRunner>().Play(action, onComplete);
    }
}
