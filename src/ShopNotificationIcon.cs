/*
 * Shows a shop notification icon based on two saved flags, checked on start and whenever the
 * player level changes. A new unlock makes the icon pulse in scale, and a new upgrade makes it bob
 * up and down. With neither flag set, the icon hides itself. Clicking the parent button clears
 * both flags and hides the icon. _tween holds the single looping tween that is running.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ShopNotificationIcon : MonoBehaviour
{
    private Image _image;
    private Tween _tween;

    private void Start()
    {
        Messenger.AddListener<int>(EventID.PlayerLevelChanged, CheckNotificationIcon);
        _image = GetComponent<Image>();

        GetComponentInParent<Button>().onClick.AddListener(OnClickNotification);
        // The level argument is ignored by the check, so any value works for the first call.
        CheckNotificationIcon(1);
    }

    public void OnClickNotification()
    {
        GamePrefs.NewUnlockShop = false;
        GamePrefs.NewUpgradeShop = false;
        gameObject.SetActive(false);
    }

    private void CheckNotificationIcon(int level)
    {
        // The previous loop is rewound and killed before a new tween reads the current scale or
        // position as its base. Complete would leave an endless loop running.
        if (_tween != null)
        {
            _tween.Restart();
            _tween.Kill();
        }

        if (GamePrefs.NewUnlockShop)
        {
            _image.sprite = SingletonScriptableObject<SpriteFactory>.Instance.IconNotification;
            // Scales endlessly between the current scale and 1.2 times its x value, 0.5 seconds
            // each way. The end scale is uniform on all axes.
            _tween = transform.DOScale(transform.localScale.x * 1.2f, 0.5f)
                    .SetLoops(-1, LoopType.Yoyo);
        }
        else if (GamePrefs.NewUpgradeShop)
        {
            _image.sprite = SingletonScriptableObject<SpriteFactory>.Instance.IconUpgradable;
            // Bobs 10 local units above the current y position and back, without end.
            _tween = transform.DOLocalMoveY(transform.localPosition.y + 10f, 0.5f)
                    .SetLoops(-1, LoopType.Yoyo);
        }
        else
        {
            gameObject.SetActive(false);
            return;
        }

        gameObject.SetActive(true);
    }

	private void OnDestroy()
	{
		Messenger.RemoveListener<int>(EventID.PlayerLevelChanged, CheckNotificationIcon);
		_tween.SafeKill();
	}
}
