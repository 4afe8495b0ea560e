using System.Reflection;
using DG.Tweening;
using UnityEngine;
using System.Collections.Generic;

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
        // Kill itself does nothing on a null or killed tween.
        tween.Kill();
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

    public static void SafeInvoke(this Callback callback)
    {
        if (callback != null)
        {
            callback();
        }
    }

    public static void SafeInvoke<T>(this Callback<T> callback, T arg)
    {
        if (callback != null)
        {
            callback(arg);
        }
    }

    /// <summary>
    /// Thousands separated, as 1,500.
    /// </summary>
    public static string ToPriceString(this int price)
    {
        return price.ToString("#,0", System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Instantiates the prefab under parent, keeping the prefab's local position, rotation and scale.
    /// </summary>
    public static GameObject CreateLocal(this GameObject prefab, Transform parent)
    {
        return Object.Instantiate(prefab, parent, false);
    }

    public static GameObject Create(this GameObject prefab, Transform parent, bool worldPositionStays)
    {
        return Object.Instantiate(prefab, parent, worldPositionStays);
    }

    public static void SetScaleXY(this Transform t, float scale)
    {
        t.SetScaleXY(scale, scale);
    }

    public static void SetLocalPositionXY(this Transform t, float x, float y)
    {
        t.localPosition = new Vector3(x, y, t.localPosition.z);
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

    public static GameObject Create(this GameObject prefab, Transform parent)
    {
        return prefab.CreateLocal(parent);
    }

    /// <summary>
    /// Instantiates the prefab under parent at a world position.
    /// </summary>
    public static GameObject Create(this GameObject prefab, Transform parent, Vector3 position)
    {
        return Object.Instantiate(prefab, position, prefab.transform.rotation, parent);
    }

    public static void RemoveComponent<T>(this GameObject go) where T : Component
    {
        T component = go.GetComponent<T>();
        if (component != null)
        {
            Object.Destroy(component);
        }
    }

    /// <summary>
    /// Gives go a copy of each script beside the spawner, with its serialized fields, so those
    /// scripts outlive the marker.
    /// </summary>
    public static void AddSpawnerComponents(this GameObject go, ObstacleSpawner spawner)
    {
        foreach (MonoBehaviour source in spawner.GetComponents<MonoBehaviour>())
        {
            if (source == spawner)
            {
                continue;
            }
            Component copy = go.AddComponent(source.GetType());
            for (System.Type type = source.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsPublic || field.IsDefined(typeof(SerializeField), false))
                    {
                        field.SetValue(copy, field.GetValue(source));
                    }
                }
            }
        }
    }

    public static void AddSortingOrder(this GameObject go, int delta)
    {
        foreach (Renderer renderer in go.GetComponentsInChildren<Renderer>(true))
        {
            renderer.sortingOrder += delta;
        }
    }

    public static void SetColor(this GameObject go, Color color)
    {
        foreach (SpriteRenderer renderer in go.GetComponentsInChildren<SpriteRenderer>(true))
        {
            renderer.color = color;
        }
    }

    /// <summary>
    /// The local scale that makes the sprite cover width x height world units.
    /// </summary>
    public static Vector3 GetScale(this SpriteRenderer renderer, float width, float height)
    {
        Vector3 size = renderer.sprite.bounds.size;
        return new Vector3(width / size.x, height / size.y, renderer.transform.localScale.z);
    }

    public static void SetStartColor(this ParticleSystem particle, Color color)
    {
        ParticleSystem.MainModule main = particle.main;
        main.startColor = color;
    }

    /// <summary>
    /// Calls action on each T in the object and below it, inactive ones included.
    /// </summary>
    public static void TraverseComponentsInChildren<T>(this Transform t, System.Action<T> action) where T : Component
    {
        foreach (T component in t.GetComponentsInChildren<T>(true))
        {
            action(component);
        }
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

    public static bool IsHero(this PlayerType type)
    {
        return type != PlayerType.Alex;
    }

    public static void DestroyChildren(this Transform t)
    {
        foreach (Transform child in t)
        {
            Object.Destroy(child.gameObject);
        }
        // Destroy waits for the frame's end, and the callers refill t at once (ShopOfferButton
        // counts its children), so t is emptied now.
        t.DetachChildren();
    }

    public static void SetActiveChildren(this Transform t, bool active)
    {
        foreach (Transform child in t)
        {
            child.gameObject.SetActive(active);
        }
    }

    public static void SetScaleXY(this Transform t, float x, float y)
    {
        t.localScale = new Vector3(x, y, t.localScale.z);
    }

    public static void SetLocalPositionX(this Transform t, float x)
    {
        Vector3 position = t.localPosition;
        position.x = x;
        t.localPosition = position;
    }

    public static void TranslateLocalX(this Transform t, float dx)
    {
        t.SetLocalPositionX(t.localPosition.x + dx);
    }

    public static void SetShow(this GameObject go, bool show = true)
    {
        go.SetActive(show);
    }

    public static void SetShow(this Component c, bool show = true)
    {
        c.gameObject.SetActive(show);
    }

    /// <summary>
    /// A countdown as hours, minutes and seconds, e.g. 90061 s as "25:01:01".
    /// </summary>
    public static string ToShortTimeString(this float seconds)
    {
        System.TimeSpan time = System.TimeSpan.FromSeconds(seconds);
        return string.Format("{0:00}:{1:00}:{2:00}", (int)time.TotalHours, time.Minutes, time.Seconds);
    }

    public static void SetUIWidth(this RectTransform t, float width)
    {
        t.sizeDelta = new Vector2(width, t.sizeDelta.y);
    }

    /// <summary>
    /// Faces right as drawn, or left mirrored through the sign of the x scale.
    /// </summary>
    public static void SetDirection(this Transform t, HDirection direction)
    {
        t.SetFlipX(direction == HDirection.Left);
    }

    /// <summary>
    /// Instantiates the prefab at a world position, with no parent, facing direction.
    /// </summary>
    public static GameObject Create(this GameObject prefab, Vector3 position, HDirection direction)
    {
        GameObject go = prefab.Create(position);
        go.transform.SetDirection(direction);
        return go;
    }

    /// <summary>
    /// As Create, offset by the prefab's own position, which is mirrored when facing left.
    /// </summary>
    public static GameObject CreateWithLocal(this GameObject prefab, Vector3 position, HDirection direction)
    {
        Vector3 offset = prefab.transform.localPosition;
        if (direction == HDirection.Left)
        {
            offset.x = -offset.x;
        }
        return prefab.Create(position + offset, direction);
    }

    /// <summary>
    /// The descendant reached through the named children, one level a name.
    /// </summary>
    public static Transform GetChild(this Transform t, params string[] path)
    {
        foreach (string name in path)
        {
            Transform parent = t;
            t = null;
            foreach (Transform child in parent)
            {
                if (child.name == name)
                {
                    t = child;
                    break;
                }
            }
        }
        return t;
    }
}
