using UnityEngine;

/// <summary>
/// The items that a timed offer sells together for one price. MultipleValue is how many times
/// their worth the price is, and picks the offer's background and badge.
/// </summary>
[System.Serializable]
public class ShopOfferCombo
{
    [SerializeField]
    private int _multipleValue;

    [SerializeField]
    private BuyData _buyData;

    [SerializeField]
    private ShopOffer[] _shopOffers;

    public ShopOfferCombo(int multipleValue, BuyData buyData, params ShopOffer[] shopOffers)
    {
        _multipleValue = multipleValue;
        _buyData = buyData;
        _shopOffers = shopOffers;
    }

    public int MultipleValue => _multipleValue;

    public BuyData BuyData => _buyData;

    public ShopOffer[] ShopOffers => _shopOffers;
}
