using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Copies of one prefab for reuse: a copy that is inactive is free, wherever it hangs.
/// </summary>
public class BasePool
{
    private readonly GameObject _prefab;
    private readonly List<GameObject> _objects = new List<GameObject>();

    public BasePool(GameObject prefab, int count = 0)
    {
        _prefab = prefab;
        for (int i = 0; i < count; i++)
        {
            GameObject obj = Object.Instantiate(prefab);
            obj.SetActive(false);
            _objects.Add(obj);
        }
    }

    /// <summary>
    /// A free copy, or a new one, under parent at the prefab's local placement, active.
    /// </summary>
    public GameObject GetObjectRelative(Transform parent)
    {
        GameObject obj = _objects.Find(o => !o.activeSelf);
        if (obj == null)
        {
            obj = _prefab.CreateLocal(parent);
            _objects.Add(obj);
        }
        else
        {
            obj.transform.SetParent(parent, false);
            obj.SetActive(true);
        }
        return obj;
    }
}
