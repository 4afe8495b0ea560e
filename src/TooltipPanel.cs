using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The shop's tooltip: a title and a text beside the item they tell of, with a copy of the item's
/// stats row when it has one.
/// </summary>
public class TooltipPanel : SimpleSingleton<TooltipPanel>
{
    [SerializeField]
    private Text _txtTitle;

    [SerializeField]
    private Text _txtContent;

    [SerializeField]
    private Transform _statsRoot;

    public static void ShowTooltip(string title, string content, Transform target, Transform statsTransform)
    {
        Instance.Show(title, content, target, statsTransform);
    }

    private void Show(string title, string content, Transform target, Transform statsTransform)
    {
        transform.position = target.position;
        _txtTitle.text = title;
        _txtContent.text = content;
        _statsRoot.DestroyChildren();
        if (statsTransform != null)
        {
            statsTransform.gameObject.CreateLocal(_statsRoot);
        }
    }
}
