using System.Reflection;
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
    /// Instantiates the prefab under parent, keeping the prefab's local placement.
    /// </summary>
    public static GameObject Create(this GameObject prefab, Transform parent)
    {
        return Object.Instantiate(prefab, parent);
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
}
