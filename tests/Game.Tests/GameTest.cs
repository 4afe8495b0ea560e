using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine. Scenes are built inactive, their serialized fields set
/// as the engine's loader would, then activated.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Host.Reset();
        // The game's event bus outlives scenes; each test starts with no listeners.
        ((System.Collections.IDictionary)typeof(Messenger).GetField("Listeners", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
    }

    protected static GameObject Inactive(string name, params System.Type[] components)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        foreach (System.Type type in components)
        {
            go.AddComponent(type);
        }
        return go;
    }

    protected static GameObject Child(GameObject parent, string name, params System.Type[] components)
    {
        GameObject go = new GameObject(name, components);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    protected static void Set(object target, string field, object value)
    {
        FieldOf(target.GetType(), field).SetValue(target, value);
    }

    protected static T Get<T>(object target, string field)
    {
        return (T)FieldOf(target.GetType(), field).GetValue(target);
    }

    private static FieldInfo FieldOf(System.Type type, string field)
    {
        for (; type != null; type = type.BaseType)
        {
            FieldInfo info = type.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (info != null)
            {
                return info;
            }
        }
        throw new System.ArgumentException(field);
    }

    /// <summary>
    /// The main scene's root canvas with the game's start script, made once the assets are placed.
    /// </summary>
    protected static Canvas MainCanvas()
    {
        return new GameObject("Canvas", typeof(Canvas), typeof(GameManager)).GetComponent<Canvas>();
    }

    /// <summary>
    /// A prefab with the given scripts: an asset, outside the scene.
    /// </summary>
    protected static GameObject Prefab(string name, params System.Type[] components)
    {
        GameObject prefab = Host.CreatePrefab(name);
        foreach (System.Type type in components)
        {
            prefab.AddComponent(type);
        }
        return prefab;
    }

    // A child that wakes with the scene, not before.
    protected static GameObject Part(GameObject parent, string name, System.Type script)
    {
        GameObject go = Inactive(name, script);
        go.transform.SetParent(parent.transform, false);
        go.SetActive(true);
        return go;
    }
}
