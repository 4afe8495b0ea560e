using UnityEngine;

/// <summary>
/// One item of an offer combo.
/// </summary>
[System.Serializable]
public class ShopOffer
{
    [SerializeField]
    private ShopOfferType _type;

    [SerializeField]
    private int _value;

    public ShopOffer(ShopOfferType type, int value)
    {
        _type = type;
        _value = value;
    }

    public ShopOfferType Type => _type;

    public int Value => _value;
}
