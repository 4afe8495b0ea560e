/// <summary>
/// A timed action that ExtensionMethods.PlayAction runs on a GameObject, one step a frame.
/// </summary>
public abstract class BaseAction
{
    /// <summary>
    /// Advances the action by deltaTime seconds; true once it has finished.
    /// </summary>
    public abstract bool Step(float deltaTime);
}
