using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Asks before an offer is bought: it shows the offer's items and a price button that buys it.
/// </summary>
public class ConfirmPurchaseOfferPopup : PopupBehaviour
{
    [SerializeField]
    private Transform _offerRoot;

    [SerializeField]
    private ShopBuyButton _buyButton;

    [SerializeField]
    private Button _btnClose;

    protected override void Awake()
    {
        base.Awake();
        _btnClose.onClick.AddListener(Close);
    }

    /// <summary>
    /// onBuy hears every answer of the price button; the popup closes once the offer is bought.
    /// Closed without buying, it answers nothing.
    /// </summary>
    public static void Create(GameObject offerButton, BuyData buyData, Callback<bool> onBuy)
    {
        var popup = PopupHelper.Open<ConfirmPurchaseOfferPopup>(SingletonScriptableObject<PrefabFactory>.Instance.ConfirmPurchaseOfferPopup, GameManager.MainCanvas.transform);
        offerButton.CreateLocal(popup._offerRoot).GetComponent<ShopOfferButton>().SwitchToConfirmUI();
        popup._buyButton.Init(buyData, success =>
        {
            if (success)
            {
                popup.Close();
            }
            onBuy.SafeInvoke(success);
        });
    }
}
