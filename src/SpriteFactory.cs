using UnityEngine;

public class SpriteFactory : SingletonScriptableObject<SpriteFactory>
{
    [SerializeField]
    private Sprite _iconCoinPrice;

    [SerializeField]
    private Sprite _iconGem;

    [SerializeField]
    private Sprite _iconWatchAds;

    [SerializeField]
    private Sprite _iconNotification;

    [SerializeField]
    private Sprite _iconUpgradable;

    public Sprite IconCoinPrice { get { return _iconCoinPrice; } }

    public Sprite IconGem { get { return _iconGem; } }

    public Sprite IconWatchAds { get { return _iconWatchAds; } }

    public Sprite IconNotification { get { return _iconNotification; } }

    public Sprite IconUpgradable { get { return _iconUpgradable; } }

    [SerializeField]
    private Sprite _levelKnobFull;

    [SerializeField]
    private Sprite _levelKnobNew;

    [SerializeField]
    private Sprite _levelKnobEmpty;

    /// <summary>
    /// A level bought.
    /// </summary>
    public Sprite LevelKnobFull { get { return _levelKnobFull; } }

    /// <summary>
    /// The level that buying would add.
    /// </summary>
    public Sprite LevelKnobNew { get { return _levelKnobNew; } }

    public Sprite LevelKnobEmpty { get { return _levelKnobEmpty; } }

    // One icon for each ControlButtonType, in the enum's order.
    [SerializeField]
    private Sprite[] _controlButtons = new Sprite[6];

    public Sprite GetControlButton(ControlButtonType type)
    {
        return _controlButtons[(int)type];
    }
}
