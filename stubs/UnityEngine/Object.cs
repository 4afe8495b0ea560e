// Part of the plain stand-in for the Unity engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();
        private string _name = "";
        internal bool _destroyed;

        protected Object()
        {
            Engine.Register(this);
        }

        /// <summary>
        /// Reading or writing the name of a destroyed object still works here, while Unity throws a
        /// MissingReferenceException.
        /// </summary>
        public string name
        {
            get => GetName();
            set => SetName(value);
        }

        internal virtual string GetName() => _name;

        internal virtual void SetName(string value)
        {
            _name = value;
        }

        // Calls a message method (Awake, Update, OnTriggerEnter2D...) that the script declares, private ones too;
        // the only message with an argument is OnTriggerEnter2D's collider.
        internal void InvokeMessage(string name, object argument = null)
        {
            var type = GetType();
            if (!_messages.TryGetValue((type, name), out var method))
            {
                var parameters = argument != null ? new[] { typeof(Collider2D) } : Type.EmptyTypes;
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (var t = type; method == null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
                {
                    method = t.GetMethod(name, flags, null, parameters, null);
                }
                _messages[(type, name)] = method;
            }
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, argument != null ? new[] { argument } : null, null);
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, false, null);

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object =>
            (T)Cloner.Clone(original, parent, worldPositionStays, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Cloner.Clone(original, null, false, (position, rotation));

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            (T)Cloner.Clone(original, parent, false, (position, rotation));

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        public static void Destroy(Object obj, float t)
        {
            if (obj != null)
            {
                Engine.QueueDestroy(obj, t);
            }
        }

        public static T[] FindObjectsOfType<T>() =>
            Engine.LiveComponents().OfType<T>().ToArray();

        public static bool operator ==(Object a, Object b)
        {
            if (b is null)
            {
                return a is null || a._destroyed;
            }
            if (a is null)
            {
                return b._destroyed;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is null ? this == null : other is Object o && this == o;

        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        public override string ToString() => _destroyed ? "null" : name + " (" + GetType().FullName + ")";
    }
}
