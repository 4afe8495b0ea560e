using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A short notice on the main canvas: it rises a little, then goes.
/// </summary>
public class UINotificationText : MonoBehaviour
{
    static readonly float RiseHeight = 100f;
    static readonly float Duration = 1.5f;

    [SerializeField]
    private Text _text;

    public static void Create(string text)
    {
        Transform notification = SingletonScriptableObject<PrefabFactory>.Instance.UINotificationText.Create(GameManager.MainCanvas.transform).transform;
        notification.GetComponent<UINotificationText>()._text.text = text;
        notification.DOLocalMoveY(notification.localPosition.y + RiseHeight, Duration).OnComplete(() =>
        {
            Destroy(notification.gameObject);
        });
    }
}
