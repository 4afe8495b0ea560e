/*
 * Offers to cover a coin shortfall with gems. Create opens the popup under the main canvas and
 * calls Init, which shows the missing amount and prices the buy button in gems. A successful
 * purchase adds exactly the missing coins and closes the popup. The buy button stays
 * non-interactable until the popup is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyMissingCoinPopup : PopupBehaviour
{
	[SerializeField]
	private Text _txtMissingCoin;
	[SerializeField]
	private ShopBuyButton _buyButton;
	[SerializeField]
	private Button _btnClose;

	protected override void Awake()
	{
		base.Awake();
		_btnClose.onClick.AddListener(Close);
		_buyButton.GetComponent<Button>().interactable = false;
	}

	protected override void OnPopupShow()
	{
		base.OnPopupShow();
		_buyButton.GetComponent<Button>().interactable = true;
	}

	public void Init(int missingCoin)
	{
		_txtMissingCoin.text = missingCoin.ToString();
		// The gem price is rounded up so the gems always cover the shortfall: 250 missing coins at
		// 100 coins per gem is 2.5, which becomes 3.
		_buyButton.Init(new BuyData(BuyType.Gem, Mathf.CeilToInt((float)missingCoin / Configs.CoinsPerGem)), (success) =>
		{
			if (success)
			{
				Manager.AddCoinDirect(missingCoin);
				Close();
			}
		});
	}

	public static void Create(int missingCoin, Callback onClosed = null)
	{
		var popup = PopupHelper.Open<BuyMissingCoinPopup>(SingletonScriptableObject<PrefabFactory>.Instance.BuyMissingCoinPopup, GameManager.MainCanvas.transform);
		popup.Init(missingCoin);
		popup.OnClosed += () =>
		{
			onClosed.SafeInvoke();
		};
	}
}
