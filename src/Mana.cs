/*
 * Mana pickup reporting its type and Value; collecting it destroys its GameObject.
 */
using UnityEngine;

public class Mana: Item, ICollectable {
    public override ItemType Type { get { return ItemType.Mana; } }

    protected override void OnStart() {
        base.OnStart();
	}

    public ItemType GetItemType() {
        return ItemType.Mana;
    }

    public int GetValue() {
        return Value;
    }
    
    public bool Collect() {
        // Unity defers destruction until the frame ends, so the method still returns true.
        Destroy(gameObject);
        return true;
    }
}
