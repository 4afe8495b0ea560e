/*
 * A collectible coin that turns off its collider, plays its disappear animation and runs the base
 * collection 0.6 seconds later.
 */
using UnityEngine;
using System;

public class Coin : Item
{
    public override ItemType Type
    {
        get { return ItemType.Coin; }
    }

    protected override void OnStart()
    {
        base.OnStart();
    }

	void OnHide()
    {
        Collider2D col = this.GetComponent<Collider2D>();
        Animator anim = this.GetComponentInChildren<Animator>();

        // Turning the collider off first stops further physics contacts while the animation plays.
        col.enabled = false;

        anim.SetTrigger(TriggerHelper.Disappear);
    }

	public override void OnCollected ()
	{
        OnHide();
		this.gameObject.PlayAction(DelayAction.Create(0.6f), () =>
            {
                base.OnCollected();
            }, true);
	}

}
