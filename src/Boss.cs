/*
 * Base enemy for bosses: it registers itself as MainGame.Boss at start, is never damaged by
 * obstacles, and scales damage from the player's gun by Configs.BossGunDamageTake. Subclasses may
 * override the empty hooks.
 */
using DG.Tweening;
using UnityEngine;

public class Boss: Enemy {
    BoxCollider2D _boxCollider;

    public override bool IsBoss => true;
    public override bool CanBeDamagedByObstacle(ObstacleBehaviour obstacle) => false;

    protected override void OnStart() {
        MainGame.Boss = this;
        base.OnStart();
        _boxCollider = GetComponent<BoxCollider2D>();
    }

    protected virtual void SetCollider(Vector2 size, Vector2 offset) {
        // This needs OnStart to have run first, because _boxCollider is fetched only there.
        _boxCollider.size = size;
        _boxCollider.offset = offset;
    }

    protected virtual void DestroyEffect(BossEffectType type) { }

    public virtual void OnReview(float deltaX){}
    public virtual void OnStand() { }

    public override bool OnDamaged(DamageData3 data) {
        if (data.IsSenderPlayerGun())
            data.SetDamage(Mathf.RoundToInt(data.Damage * Configs.BossGunDamageTake));
        return base.OnDamaged(data);
    }
}
