using UnityEngine;

public class EffectFactory : SingletonScriptableObject<EffectFactory>
{
    [SerializeField]
    private GameObject _platformAppear;

    public GameObject PlatformAppear { get { return _platformAppear; } }
}
