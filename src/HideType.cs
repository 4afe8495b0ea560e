/// <summary>
/// Three hide kinds: TimeHide, CollisionHide and Jump, numbered from zero.
/// </summary>
public enum HideType
{
    TimeHide,
    CollisionHide,
    Jump
}
