/*
 * A one-way platform that starts shaking when the player enters its trigger and destroys itself
 * _shakeTime seconds later. Update calls a delegate that holds the state. Standing and breaking do
 * nothing per frame, and shaking counts down. Only a player touch while standing starts the shake,
 * so later touches do not restart the countdown.
 */
using System;
using UnityEngine;

public class BreakPlatform : Platform
{
    [SerializeField]
    private float _shakeTime = 1;

    private AnimationComponent _animationCmp = new AnimationComponent();
    private float _remainShakeTime;

    private Action _updateCallback = () => { };

    private int AnimationTrigger
    {
        set { _animationCmp.Trigger = value; }
        get { return _animationCmp.Trigger; }
    }

    private void Start()
    {
        _animationCmp.Construct(GetComponent<Animator>());

        OnStand();
    }

    public override bool IsOneway()
    {
        return true;
    }

    protected override void OnSync()
    {
        SpriteRenderer sprite = GetComponentInChildren<SpriteRenderer>();
        // Adjust original texture width
        float scaleX = 1.0f * _column * Configs.TileWidth / (sprite.sprite.GetWidth() - 0.3f);
        // The sorting order comes only from the layer step, with no platform base added.
        sprite.sortingOrder = _layer * SortingOrder.PlatformLayerStep;
        sprite.transform.SetScaleX(scaleX);

        // The sprite is scaled before the base sync runs.
        base.OnSync();
    }

    private void Update()
    {
        _updateCallback();
    }

    private bool Standing
    {
        // Delegate equality: true only while UpdateStand is the current callback.
        get { return _updateCallback == UpdateStand; }
    }

    private void SetUpdate(Action callback)
    {
        _updateCallback = callback;
    }

    private void OnStand()
    {
        SetUpdate(UpdateStand);
    }

    private void OnShake()
    {
        _remainShakeTime = _shakeTime;
        SetUpdate(UpdateShake);
    }

    private void OnBreak()
    {
        // Destroy removes the object only at the end of the frame, so the collider is switched off
        // at once.
        _collider.enabled = false;
        Destroy(gameObject);

        SetUpdate(UpdateBreak);
    }

    private void UpdateStand()
    {

    }

    private void UpdateShake()
    {
        _remainShakeTime -= Time.deltaTime;
        if(_remainShakeTime <= 0)
        {
            OnBreak();
        }
    }

    private void UpdateBreak()
    {

    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.IsPlayer() && Standing)
        {
            OnShake();
        }
    }
}
