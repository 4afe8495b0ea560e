using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A booster's on/off button: each click turns it over and reports the new state.
/// </summary>
[RequireComponent(typeof(Button))]
public class BoosterButton : MonoBehaviour
{
    [SerializeField]
    private Image _icon;

    [SerializeField]
    private GameObject _selected;

    private bool _enabled;
    private Callback<bool> _onToggle;

    private void Awake()
    {
        GetComponent<Button>().onClick.AddListener(Toggle);
    }

    public void Init(Booster type, Callback<bool> onToggle)
    {
        _icon.sprite = SingletonScriptableObject<SpriteFactory>.Instance.IconBooster(type);
        _onToggle = onToggle;
        _selected.SetActive(_enabled);
    }

    private void Toggle()
    {
        _enabled = !_enabled;
        _selected.SetActive(_enabled);
        _onToggle.SafeInvoke(_enabled);
    }
}
