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

    [SerializeField]
    private GameObject _landing;

    /// <summary>
    /// Dust where a jump lands; its own position is the offset from the feet.
    /// </summary>
    public GameObject Landing { get { return _landing; } }
}
