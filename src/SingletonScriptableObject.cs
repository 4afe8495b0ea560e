using UnityEngine;

/// <summary>
/// The one asset of T: the one in Resources under T's name, else a new one with its defaults.
/// </summary>
public abstract class SingletonScriptableObject<T> : ScriptableObject where T : ScriptableObject
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = Resources.Load<T>(typeof(T).Name);
                if (_instance == null)
                {
                    _instance = CreateInstance<T>();
                }
            }
            return _instance;
        }
    }
}
