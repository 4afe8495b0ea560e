/*
 * Makes a popup from a prefab under a parent through CreateLocal, then returns its T component.
 */
using UnityEngine;

public static class PopupHelper
{
    public static T Open<T>(GameObject prefab, Transform parent) where T : PopupBehaviour
    {
        return prefab.CreateLocal(parent).GetComponent<T>();
    }
}
