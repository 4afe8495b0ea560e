using System;
using UnityEngine;

/// <summary>
/// A price: an amount of coins or gems, a store product, a video or nothing.
/// </summary>
[Serializable]
public class BuyData
{
    [SerializeField]
    private BuyType _type;

    [SerializeField]
    private int _amount;

    [SerializeField]
    private string _productID;

    public BuyData(BuyType type, int amount)
    {
        _type = type;
        _amount = amount;
    }

    public BuyType Type { get { return _type; } }

    public int Coin { get { return _type == BuyType.Coin ? _amount : 0; } }

    public int Gem { get { return _type == BuyType.Gem ? _amount : 0; } }

    public string ProductID { get { return _productID; } }

    /// <summary>
    /// Whether the balance covers the price now. Store, video and free prices are paid outside
    /// the balance, so they always can be bought.
    /// </summary>
    public bool CanBuy
    {
        get
        {
            switch (_type)
            {
                case BuyType.Coin:
                    return GamePrefs.Coin >= Coin;
                case BuyType.Gem:
                    return GamePrefs.Gem >= Gem;
                default:
                    return true;
            }
        }
    }
}
