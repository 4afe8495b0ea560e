using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A booster with how many of it an offer gives.
/// </summary>
public class ShopBoosterIcon : MonoBehaviour
{
    static readonly string AmountFormat = "x{0}";

    [SerializeField]
    private Image _icon;

    [SerializeField]
    private Text _txtAmount;

    public void Construct(Sprite icon, int amount)
    {
        _icon.sprite = icon;
        _txtAmount.text = string.Format(AmountFormat, amount);
    }
}
