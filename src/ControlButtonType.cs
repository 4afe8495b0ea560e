/// <summary>
/// Names the control buttons that the ControlButtonPressed and ControlButtonReleased messages
/// carry.
/// </summary>
public enum ControlButtonType
{
    Left,
    Right,
    Attack,
    Jump,
    Skill,
    Shooting
}
