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

    [SerializeField]
    private Sprite _deleteCheckpoint;

    [SerializeField]
    private Sprite _iconCoinStageMenu;

    // One icon for each Booster, in the enum's order.
    [SerializeField]
    private Sprite[] _iconBoosters = new Sprite[3];

    public Sprite DeleteCheckpoint { get { return _deleteCheckpoint; } }

    public Sprite IconCoinStageMenu { get { return _iconCoinStageMenu; } }

    public Sprite IconBooster(Booster type)
    {
        return _iconBoosters[(int)type];
    }

    [SerializeField]
    private Sprite _iconTick;

    [SerializeField]
    private Sprite _offerClockBackgroundZone;

    // The offer's background, clock and badge for each MultipleValue, indexed by it.
    [SerializeField]
    private Sprite[] _offerBGNormals = new Sprite[4];

    [SerializeField]
    private Sprite[] _offerClockBGs = new Sprite[4];

    [SerializeField]
    private Sprite[] _offerMultipleIcons = new Sprite[4];

    // Pack icons grow with the amount: icon i shows the amounts from _xxxPackAmounts[i] up.
    [SerializeField]
    private int[] _coinPackAmounts = { 0 };

    [SerializeField]
    private Sprite[] _coinPackIcons = new Sprite[1];

    [SerializeField]
    private int[] _gemPackAmounts = { 0 };

    [SerializeField]
    private Sprite[] _gemPackIcons = new Sprite[1];

    [SerializeField]
    private int[] _starPackAmounts = { 0 };

    [SerializeField]
    private Sprite[] _starPackIcons = new Sprite[1];

    // One for each zone, from zone 1.
    [SerializeField]
    private Sprite[] _zoneIcons = new Sprite[4];

    [SerializeField]
    private Sprite[] _offerBGZones = new Sprite[4];

    // One for each Permanent, in the enum's order.
    [SerializeField]
    private Sprite[] _permanentIcons = new Sprite[4];

    // One for each PlayerType, in the enum's order.
    [SerializeField]
    private Sprite[] _offerHeroes = new Sprite[3];

    /// <summary>
    /// Marks an offer bought.
    /// </summary>
    public Sprite IconTick { get { return _iconTick; } }

    public Sprite OfferClockBackgroundZone { get { return _offerClockBackgroundZone; } }

    public Sprite OfferBGNormal(int multipleValue)
    {
        return _offerBGNormals[multipleValue];
    }

    public Sprite OfferClockBG(int multipleValue)
    {
        return _offerClockBGs[multipleValue];
    }

    /// <summary>
    /// Null when the value has no badge.
    /// </summary>
    public Sprite OfferMultipleIcon(int multipleValue)
    {
        return _offerMultipleIcons.Get(multipleValue);
    }

    public Sprite GetCoinPackIcon(int amount)
    {
        return PackIcon(_coinPackAmounts, _coinPackIcons, amount);
    }

    public Sprite GetGemPackIcon(int amount)
    {
        return PackIcon(_gemPackAmounts, _gemPackIcons, amount);
    }

    public Sprite GetStarPackIcon(int amount)
    {
        return PackIcon(_starPackAmounts, _starPackIcons, amount);
    }

    private static Sprite PackIcon(int[] amounts, Sprite[] icons, int amount)
    {
        int i = amounts.Length - 1;
        while (i > 0 && amounts[i] > amount)
        {
            i--;
        }
        return icons[i];
    }

    public Sprite ZoneIcon(int zone)
    {
        return _zoneIcons[zone - 1];
    }

    public Sprite OfferBGZones(int zone)
    {
        return _offerBGZones[zone - 1];
    }

    public Sprite GetPermanentIcon(int permanent)
    {
        return _permanentIcons[permanent];
    }

    public Sprite OfferHero(PlayerType type)
    {
        return _offerHeroes[(int)type];
    }

    // One icon for each ControlButtonType, in the enum's order.
    [SerializeField]
    private Sprite[] _controlButtons = new Sprite[6];

    public Sprite GetControlButton(ControlButtonType type)
    {
        return _controlButtons[(int)type];
    }
}
