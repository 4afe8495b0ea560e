using UnityEngine;

public class MaterialFactory : SingletonScriptableObject<MaterialFactory>
{
    [SerializeField]
    private Material _uiDisabled;

    /// <summary>
    /// Greys out the UI images of what can't be had now.
    /// </summary>
    public Material UIDisabled { get { return _uiDisabled; } }
}
