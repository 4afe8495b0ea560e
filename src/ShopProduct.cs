using UnityEngine;

/// <summary>
/// A pack on sale in the shop: its name and how much it gives.
/// </summary>
[System.Serializable]
public class ShopProduct
{
    [SerializeField]
    private string _name;

    [SerializeField]
    private int _value;

    public string Name => _name;

    public int Value => _value;
}
