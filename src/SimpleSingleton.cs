using UnityEngine;

/// <summary>
/// A scene's one T. Instance is null while none is in the scene.
/// </summary>
public class SimpleSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T Instance { get; private set; }

    protected virtual void Awake()
    {
        Instance = this as T;
    }

    protected virtual void OnDestroy()
    {
        Instance = null;
    }
}
