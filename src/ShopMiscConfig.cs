/*
 * Serializable settings for timed offers: a period length in seconds and two arrays of offer
 * combos with default contents. Each combo is built from a leading number, a price given as
 * BuyData and one or more ShopOffers.
 */
using UnityEngine;

/// <summary>
/// The timed offers: the fixed combos shown first, one a period, then random ones.
/// </summary>
[System.Serializable]
public class ShopMiscConfig
{
    /// <summary>
    /// The length of an offer's period.
    /// </summary>
    [SerializeField]
    private int _dailyRewardSec = 86400;

    /// <summary>
    /// The Hero and Permanent offers store an enum cast to int, so reordering PlayerType or
    /// Permanent changes which item these defaults grant.
    /// </summary>
    [SerializeField]
    private ShopOfferCombo[] _hardOfferCombos =
    {
        new ShopOfferCombo(3, new BuyData(BuyType.Gem, 50), new ShopOffer(ShopOfferType.Coin, 2000), new ShopOffer(ShopOfferType.Gem, 20), new ShopOffer(ShopOfferType.DamageBooster, 3)),
        new ShopOfferCombo(3, new BuyData(BuyType.Gem, 200), new ShopOffer(ShopOfferType.Hero, (int)PlayerType.Dlex), new ShopOffer(ShopOfferType.Coin, 1000)),
        new ShopOfferCombo(2, new BuyData(BuyType.Gem, 100), new ShopOffer(ShopOfferType.Zone, 2), new ShopOffer(ShopOfferType.Star, 3))
    };

    /// <summary>
    /// Most prices are in gems, but the last default combo costs 5000 coins.
    /// </summary>
    [SerializeField]
    private ShopOfferCombo[] _offerCombos =
    {
        new ShopOfferCombo(2, new BuyData(BuyType.Gem, 30), new ShopOffer(ShopOfferType.Coin, 1500), new ShopOffer(ShopOfferType.ShieldBooster, 3), new ShopOffer(ShopOfferType.DamageBooster, 3)),
        new ShopOfferCombo(2, new BuyData(BuyType.Gem, 40), new ShopOffer(ShopOfferType.Star, 3), new ShopOffer(ShopOfferType.Coin, 1000)),
        new ShopOfferCombo(2, new BuyData(BuyType.Gem, 60), new ShopOffer(ShopOfferType.Permanent, (int)Permanent.DoubleCoinEndGame), new ShopOffer(ShopOfferType.Gem, 10)),
        new ShopOfferCombo(3, new BuyData(BuyType.Coin, 5000), new ShopOffer(ShopOfferType.ManaBooster, 3), new ShopOffer(ShopOfferType.Gem, 20))
    };

    public int DailyRewardSec => _dailyRewardSec;

    public ShopOfferCombo[] HardOfferCombos => _hardOfferCombos;

    public ShopOfferCombo[] OfferCombos => _offerCombos;
}
