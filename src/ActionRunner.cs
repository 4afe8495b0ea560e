using UnityEngine;

/// <summary>
/// Runs one action on its GameObject over the frames, then calls back and removes itself. It goes
/// with the object, so an action on a destroyed object never completes.
/// </summary>
public class ActionRunner : MonoBehaviour
{
    private BaseAction _action;
    private System.Action _onComplete;

    public void Play(BaseAction action, System.Action onComplete)
    {
        _action = action;
        _onComplete = onComplete;
    }

    private void Update()
    {
        if (_action.Step(Time.deltaTime))
        {
            Destroy(this);
            _onComplete();
        }
    }
}
