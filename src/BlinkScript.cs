/*
 * Runs an endless cycle that fades an object in, makes it flicker, then hides it and shows it
 * again. Its 2D collider is enabled only while the object is shown or blinking. Start picks the
 * first phase. Each On method enters a phase: it sets the collider, starts or stops a tween, and
 * swaps the delegate that Update calls. Each Update method counts _time down and enters the next
 * phase at zero, so the order is delay, show, blink, hide, then back to show.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class BlinkScript : TweenBehaviour
{
    [SerializeField]
    private float _delayTime = 1;

    [SerializeField]
    private float _showTime = 1;

    [SerializeField]
    private float _blinkTime = 1;

    [SerializeField]
    private float _hideTime = 1;

    private Collider2D _collider;

    private Platform _platform;

    private ColorController _colorController;

    /// <summary>
    /// Seconds left in the current phase.
    /// </summary>
    private float _time;

    private Action _updateCallback;

    private void Start()
    {
        _collider = GetComponent<Collider2D>();
        _platform = GetComponent<Platform>();

        _colorController = transform.GetColorController();
        // Starting fully transparent lets the first show fade in from zero.
        SetAlpha(0);

        if(_delayTime > 0)
        {
            OnDelay();
        }
        else
        {
            OnShow();
        }
    }

    private void SetAlpha(float a)
    {
        _colorController.SetAlpha(a);
    }

    private void SetEnabled(bool enabled)
    {
        if(_collider != null)
        {
            _collider.enabled = enabled;
        }
    }

    private void Update()
    {
        _updateCallback();
    }

    private void OnDelay()
    {
        SetEnabled(false);

        _time = _delayTime;
        _updateCallback = UpdateDelay;
    }

    private void OnShow()
    {
        SetEnabled(true);

        if(_platform != null)
        {
            EffectManager.PlayAppearEffect(_platform);
        }

        // The fade-in always takes a third of a second, however long _showTime is.
        Tweener tween = DOTween.To(a => SetAlpha(a), 0, 1, 1f / 3f);

        PlayTween(tween);

        // Adding instead of assigning carries the overshoot forward: _time at -0.02 with _showTime
        // 1 leaves 0.98.
        _time += _showTime;
        _updateCallback = UpdateShow;
    }

    private void OnBlink()
    {
        // Swings alpha between 1 and 0.616 every twelfth of a second, looping until OnHide stops
        // it.
        Tweener tween = DOTween.To(a => SetAlpha(a), 1, 0.616f, 1f / 12f).SetLoops(-1, LoopType.Yoyo);
        PlayTween(tween);

        _time += _blinkTime;
        _updateCallback = UpdateBlink;
    }

    private void OnHide()
    {
        SetEnabled(false);

        // The blink tween never ends by itself, so it is stopped here before alpha is zeroed.
        StopTween();
        SetAlpha(0);

        _time += _hideTime;
        _updateCallback = UpdateHide;
    }

    private void UpdateDelay()
    {
        _time -= Time.deltaTime;

        if(_time <= 0)
        {
            OnShow();
        }
    }

    private void UpdateShow()
    {
        _time -= Time.deltaTime;

        if(_time <= 0)
        {
            OnBlink();
        }
    }

    private void UpdateBlink()
    {
        _time -= Time.deltaTime;

        if(_time <= 0)
        {
            OnHide();
        }
    }

    private void UpdateHide()
    {
        _time -= Time.deltaTime;

        if(_time <= 0)
        {
            OnShow();
        }
    }
}
