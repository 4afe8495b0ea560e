/*
 * Flies a thrown boomerang along x, out from a start point and back, using two chained DOTween
 * tweens. A ghosting trail shows during the flight, and the object hides itself when it returns.
 * Its trigger damages the player at most once per leg.
 */
using DG.Tweening;
using UnityEngine;

public class Boomerang: MonoBehaviour {
    GorillaConfig _config;

    float _moveTime;
    Entity _ownerEntity;
    HDirection _direction;
    GhostingEffect _ghostEffect;
    Tween _boomerangTween;
    bool _isAttackable = true;

    /// <summary>
    /// Only the return-leg tween is stored, so this reads 0 until the first return leg starts and
    /// after that reflects the return leg only.
    /// </summary>
    public float OverallProgress => _boomerangTween != null ? _boomerangTween.ElapsedPercentage() : 0;

    public void Init(GorillaConfig config, Entity ownerEntity, GhostingEffect ghostEffect) {
        // The object stays hidden until Throw activates it.
        gameObject.SetActive(false);
        _config = config;
        _ghostEffect = ghostEffect;
        _ownerEntity = ownerEntity;
    }

    public void Throw(Vector3 startPoint, HDirection direction) {
        _direction = direction;

        gameObject.SetActive(true);
        _ghostEffect.StartGhosting();
        _isAttackable = true;

        transform.position = startPoint;

        // For the outbound leg, a start x of 3, a distance of 5 and a Sign of -1 give a target x
        // of -2.
        transform
            .DOMoveX(startPoint.x + _config.BoomerangDistance * direction.Sign(), _config.BoomerangDurationIn)
            .SetEase(_config.BoomerangEaseIn)
            .OnComplete(() => {
                // Reversing the direction and re-arming the hit lets the return leg strike once
                // more, and the reversed direction is what gets passed to OnDamaged.
                _direction = _direction.Reverse();
                _isAttackable = true;

                _boomerangTween = transform
                    .DOMoveX(startPoint.x, _config.BoomerangDurationOut)
                    .SetEase(_config.BoomerangEaseOut)
                    .OnComplete(() => {
                        _ghostEffect.EndGhosting();
                        gameObject.SetActive(false);
                    });
            });
    }

    private void OnTriggerEnter2D(Collider2D col) {
        // The flag is cleared on the first player hit, so each leg deals damage only once.
        if (col.IsPlayer() && _isAttackable) {
            _isAttackable = false;
            col.GetComponent<Player>().OnDamaged(_ownerEntity, _config.RangedDamage, _config.RangedForce, _direction);
        }
    }

    public void Disappear() {
        // The flight's tweens end too, or they would go on moving it and later hide it again.
        DOTween.Kill(transform);
        _ghostEffect.EndGhosting();
        gameObject.SetActive(false);
    }
}
