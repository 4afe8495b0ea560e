/*
 * Moves a truck along a looping road to follow the stage selection's snapped zone pages. Init
 * hooks the scroll callbacks and scales the truck to the screen aspect; scroll progress offsets
 * the truck sprite and wraps the road, and a finished scroll tweens the truck to the chosen
 * unlocked zone. The truck tween only runs after StartMove sets _isStart.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class StageSelectionHighway : MonoBehaviour
{
    [SerializeField]
    private Transform _truckTransform;
    [SerializeField]
    private Transform _truckRenderTransform;
    [SerializeField]
    private Transform _roadTransform;

    private Tween _truckMoveTween;
    private float _originalTruckPosX;
    private float _worldWidth;

    private int _currentPageIndex = -1;
    private float _currentPageLerp;
    private bool _isStart;
    private float _roadSpriteWidth;
    private static readonly float TruckMoveDuration = 0.8f;

    private void Awake()
    {
        _roadSpriteWidth = _roadTransform.GetComponent<Image>().sprite.rect.width;
    }

    public void Init()
    {
        StageSelection.Instance.HorizontalScrollSnap.OnScrollFinishCallback += OnScrollFinish;
        StageSelection.Instance.HorizontalScrollSnap.OnScrollCallback += OnScroll;
        _worldWidth = 1920;
        // Aspect ratio relative to 16:9: a 2340x1080 screen gives about 1.22.
        var scale = Screen.width / (float)Screen.height / 1.7777778f;
        _truckRenderTransform.SetScaleXY(scale, scale);
        _originalTruckPosX = _truckTransform.localPosition.x;
        // Returns early here because _isStart is still false.
        OnScrollFinish(GamePrefs.CurrentZone);
    }

    public void StartMove()
    {
        _isStart = true;
        // Places the truck half a page per zone from its origin so the tween then drives it to the
        // full offset: zone 3 starts at origin+1920 and ends at origin+3840.
        _truckTransform.SetLocalPositionX((GamePrefs.CurrentZone - 1) * _worldWidth * 0.5f + _originalTruckPosX);
        OnScrollFinish(GamePrefs.CurrentZone);
    }

    /// <summary>
    /// The road shifts by the change in page progress times the page width, then is wrapped into
    /// one sprite width either side so it repeats endlessly.
    /// </summary>
    private void OnScroll(float pageLerp)
    {
        //Truck
        _truckRenderTransform.SetLocalPositionX((-pageLerp + 1) * _worldWidth);

        //Road
        _roadTransform.TranslateLocalX((_currentPageLerp - pageLerp) * _worldWidth);

        while (_roadTransform.localPosition.x > _roadSpriteWidth)
        {
            _roadTransform.TranslateLocalX(-_roadSpriteWidth);
        }
        while (_roadTransform.localPosition.x < -_roadSpriteWidth)
        {
            _roadTransform.TranslateLocalX(_roadSpriteWidth);
        }

        _currentPageLerp = pageLerp;
    }

    private void OnScrollFinish(int pageIndex)
    {
        // Zones 1 to 4; not started, the same page or a locked zone leaves the truck where it is.
        pageIndex = Mathf.Clamp(pageIndex, 1, 4);

        if (!_isStart || _currentPageIndex == pageIndex || !StageDataManager.IsZoneUnlocked(pageIndex))
            return;

        _truckMoveTween.SafeKill();
        var destX = _originalTruckPosX + ((pageIndex - 1) * _worldWidth);
        _truckMoveTween = _truckTransform.DOLocalMoveX(destX, TruckMoveDuration).SetEase(Ease.OutSine);
        _truckRenderTransform.SetFlipX(false);

        // Moving to a lower page flips the truck while it drives back; since the index starts at
        // -1, the first move never flips.
        if (_currentPageIndex > pageIndex)
        {
            _truckMoveTween.OnStart(() => _truckRenderTransform.SetFlipX(true));
            _truckMoveTween.OnComplete(() => _truckRenderTransform.SetFlipX(false));
        }

        _currentPageIndex = pageIndex;
    }

    private void OnDestroy()
    {
        _truckMoveTween.SafeKill();
    }
}
