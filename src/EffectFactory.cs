using UnityEngine;

public class EffectFactory : SingletonScriptableObject<EffectFactory>
{
    [SerializeField]
    private GameObject _platformAppear;

    public GameObject PlatformAppear { get { return _platformAppear; } }

    [SerializeField]
    private GameObject _waterBubble;

    [SerializeField]
    private GameObject _waterSplash;

    public GameObject WaterBubble { get { return _waterBubble; } }

    public GameObject WaterSplash { get { return _waterSplash; } }
}
