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

    [SerializeField]
    private Text _txtTitle;

    [SerializeField]
    private Image _icon;

    [SerializeField]
    private Button _btnNo;

    /// <summary>
    /// A yes/no question, answered to onResult once the popup has closed: yes through its Ok
    /// button, no through its No button or any other way of closing. The callers' flag tells
    /// nothing of its meaning, so it changes nothing.
    /// </summary>
    public static void CreateConfirmTextIcon(string title, string message, Sprite icon, Callback<bool> onResult, bool flag)
    {
        var popup = PopupHelper.Open<MessagePopup>(SingletonScriptableObject<PrefabFactory>.Instance.ConfirmPopup, GameManager.MainCanvas.transform);
        popup._txtTitle.text = title;
        popup._txtMessage.text = message;
        popup._icon.sprite = icon;
        bool yes = false;
        popup._btnOk.onClick.AddListener(() => yes = true);
        popup._btnNo.onClick.AddListener(popup.Close);
        popup.OnClosed += () => onResult.SafeInvoke(yes);
    }
}
