// Part of the plain stand-in for the Unity engine.
namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken;
        internal bool _started;
        internal bool _onEnableSent;

        internal bool CanRun => enabled && _awoken && !_destroyed && _gameObject.IsLive;

        // First activation: Awake once (even when disabled), then OnEnable if enabled.
        internal void Activate()
        {
            if (!_awoken)
            {
                _awoken = true;
                InvokeMessage("Awake");
            }
            if (enabled && !_onEnableSent && !_destroyed && _gameObject.IsLive)
            {
                _onEnableSent = true;
                InvokeMessage("OnEnable");
            }
        }

        internal void Deactivate()
        {
            if (_onEnableSent)
            {
                _onEnableSent = false;
                InvokeMessage("OnDisable");
            }
        }

        internal override void OnEnabledChanged()
        {
            if (!enabled)
            {
                Deactivate();
            }
            else if (_awoken)
            {
                Activate();
            }
        }
    }
}
