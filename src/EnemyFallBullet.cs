/*
 * Drives one falling stone: Fall activates it with a random sprite and spin, waits a short delay,
 * then drops it with growing speed until a platform or the player ends it. FinishBullet hides it,
 * plays the optional hit effect and sound, and puts it back at its starting height so Fall can run
 * again.
 */
using System;
using UnityEngine;

public class EnemyFallBullet : BaseEnemyBullet {
    [SerializeField] private FallBulletConfig _config;
    [SerializeField] private float _delay = 0.1f;

    private SpriteRenderer _spriteRenderer;
    private float _localStartY;
    private float _currentSpeedY;
    private float _delayCD;

    /// <summary>
    /// Records the local height before any fall has moved it, as the point FinishBullet returns to.
    /// </summary>
    private void Awake() {
        _localStartY = transform.localPosition.y;
    }

    public void Fall() {
        gameObject.SetActive(true);
        // Speed restarts from the configured fall speed on every drop.
        _currentSpeedY = _config.FallSpeed;
        if (_spriteRenderer == null) {
            _spriteRenderer = GetComponentInChildren<SpriteRenderer>();
        }
        _spriteRenderer.sprite = _config.GetRandomSprite();
        transform.eulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(0f, 360f));
        _delayCD = _delay;
    }

    private void Update() {
        // During the delay the stone stays still; the signal effect spawns on the frame the
        // countdown crosses zero.
        if (_delayCD > 0) {
            _delayCD -= Time.deltaTime;
            if (_delayCD <= 0) {
                ExtensionMethods.Create(_config.FallSignalEffect, transform.position + _config.FallSignalEffect.transform.position);
                // _delayCD has overshot below zero, so swing is the distance the stone would have
                // fallen in that overshoot. For example, speed 5, acceleration 10 and _delayCD
                // -0.02 give a swing of -0.102.
                var swing = _config.FallSpeed * _delayCD - 0.5f * _config.AccelerateSpeed * _delayCD * _delayCD;
                transform.TranslateY(swing);                
            }
            return;
        }
        // Speed grows each frame by acceleration times frame time; for example, speed 5 and
        // acceleration 10 over a 0.1 s frame become 6, moving the stone down 0.6.
        _currentSpeedY += _config.AccelerateSpeed * Time.deltaTime;
        transform.TranslateY(-_currentSpeedY * Time.deltaTime);
    }

    private void OnTriggerEnter2D(Collider2D col) {
        if (col.IsPlatform()) {
            FinishBullet();
        } else if (col.IsPlayer()) {
            var entity = col.GetComponent<Entity>();
            bool destroy = OnDealDamage(entity);
            if (destroy) {
                FinishBullet();
            }
        }
    }

    private bool OnDealDamage(Entity entity) {
        // A stone at x 4 over an entity at x 3 passes Left, and a stone at or left of the entity
        // passes Right; a true result from OnDamaged ends the stone.
        return entity.OnDamaged(null, _config.Damage, _config.Force, transform.position.x - entity.transform.position.x > 0 ? Direction.Left : Direction.Right);
    }

    public void FinishBullet() {
        gameObject.SetActive(false);
        if (_config.HitEffect != null) {
            ExtensionMethods.Create(_config.HitEffect, transform.position + _config.HitEffect.transform.position);
        }
        if (_config.HitSound != SoundID.None) {
            SoundManager.PlaySound(_config.HitSound);
        }
        transform.SetLocalPositionY(_localStartY);
    }

    public override void Cancel() {
        FinishBullet();
    }
}
