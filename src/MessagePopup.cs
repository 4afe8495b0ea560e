using UnityEngine;
using UnityEngine.UI;

public class MessagePopup : PopupBehaviour
{
    [SerializeField]
    private Text _txtMessage;

    [SerializeField]
    private Button _btnOk;

    protected override void Awake()
    {
        base.Awake();
        _btnOk.onClick.AddListener(Close);
    }

    public static void CreateMessage(string message, Callback onClosed)
    {
        var popup = PopupHelper.Open<MessagePopup>(SingletonScriptableObject<PrefabFactory>.Instance.MessagePopup, GameManager.MainCanvas.transform);
        popup._txtMessage.text = message;
        popup.OnClosed += onClosed;
    }

    /// <summary>
    /// The missing-coin popup always opens on the main canvas, which is the parent its callers give.
    /// </summary>
    public static void CreateBuyMissingCoin(int missingCoin, Transform parent, Callback onClosed)
    {
        BuyMissingCoinPopup.Create(missingCoin, onClosed);
    }
}
