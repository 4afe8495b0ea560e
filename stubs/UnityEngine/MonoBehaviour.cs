// Part of the plain stand-in for the Unity engine.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        private static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();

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

        internal void InvokeMessage(string name, object argument = null)
        {
            var method = FindMessage(GetType(), name, argument != null);
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, argument != null ? new[] { argument } : null, null);
        }

        internal static MethodInfo FindMessage(Type type, string name, bool withArgument)
        {
            lock (_messages)
            {
                if (_messages.TryGetValue((type, name), out var found))
                {
                    return found;
                }
                var parameters = withArgument ? new[] { typeof(Collider2D) } : Type.EmptyTypes;
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    found = t.GetMethod(name, flags, null, parameters, null);
                    if (found != null)
                    {
                        break;
                    }
                }
                _messages[(type, name)] = found;
                return found;
            }
        }
    }
}
