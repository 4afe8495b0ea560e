/// <summary>
/// A pickup that reports its ItemType and value and can be collected.
/// </summary>
public interface ICollectable
{
    ItemType GetItemType();

    int GetValue();

    bool Collect();
}
