/// <summary>
/// An action that only waits.
/// </summary>
public class DelayAction : BaseAction
{
    private float _timeLeft;

    /// <summary>
    /// A duration of zero or less ends on the first Step.
    /// </summary>
    public static DelayAction Create(float duration)
    {
        DelayAction action = new DelayAction();
        action._timeLeft = duration;
        return action;
    }

    /// <summary>
    /// Returns true once time runs out: 0.5 with steps of 0.2 ends on the third step.
    /// </summary>
    public override bool Step(float deltaTime)
    {
        _timeLeft -= deltaTime;
        return _timeLeft <= 0f;
    }
}
