using UnityEngine;

/// <summary>
/// A pickup on the map. Collecting it takes it off the map.
/// </summary>
public abstract class Item : MonoBehaviour
{
    [SerializeField] private int _value;

    public abstract ItemType Type { get; }

    public int Value { get { return _value; } }

    private void Start()
    {
        OnStart();
    }

    protected virtual void OnStart()
    {
    }

    public virtual void OnCollected()
    {
        Destroy(gameObject);
    }
}
