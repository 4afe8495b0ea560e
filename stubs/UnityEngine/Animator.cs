// Part of the plain stand-in for the Unity engine.
using System.Collections.Generic;

namespace UnityEngine
{
    // Keeps the parameters it is given and records triggers; plays nothing.
    public class Animator : Behaviour
    {
        private static readonly Dictionary<int, string> _names = new Dictionary<int, string>();
        private readonly List<int> _triggerLog = new List<int>();
        private readonly HashSet<int> _triggers = new HashSet<int>();
        private readonly Dictionary<int, bool> _bools = new Dictionary<int, bool>();
        private readonly Dictionary<int, int> _ints = new Dictionary<int, int>();
        private readonly Dictionary<int, float> _floats = new Dictionary<int, float>();

        public IReadOnlyList<int> TriggerLog => _triggerLog;
        public int RebindCount { get; private set; }
        public float speed { get; set; } = 1f;

        public static int StringToHash(string name)
        {
            // FNV-1a: stable across runs, unlike string.GetHashCode.
            unchecked
            {
                uint hash = 2166136261;
                foreach (char c in name)
                {
                    hash = (hash ^ c) * 16777619;
                }
                lock (_names)
                {
                    _names[(int)hash] = name;
                }
                return (int)hash;
            }
        }

        public static string HashName(int hash)
        {
            lock (_names)
            {
                return _names.TryGetValue(hash, out var name) ? name : hash.ToString();
            }
        }

        public void SetTrigger(int id)
        {
            _triggerLog.Add(id);
            _triggers.Add(id);
        }

        public void SetTrigger(string name) => SetTrigger(StringToHash(name));
        public void ResetTrigger(int id) => _triggers.Remove(id);
        public void ResetTrigger(string name) => ResetTrigger(StringToHash(name));
        public bool IsTriggerSet(int id) => _triggers.Contains(id);

        public void SetBool(int id, bool value) => _bools[id] = value;
        public void SetBool(string name, bool value) => SetBool(StringToHash(name), value);
        public bool GetBool(int id) => _bools.TryGetValue(id, out var v) && v;
        public bool GetBool(string name) => GetBool(StringToHash(name));

        public void SetInteger(int id, int value) => _ints[id] = value;
        public void SetInteger(string name, int value) => SetInteger(StringToHash(name), value);
        public int GetInteger(int id) => _ints.TryGetValue(id, out var v) ? v : 0;
        public int GetInteger(string name) => GetInteger(StringToHash(name));

        public void SetFloat(int id, float value) => _floats[id] = value;
        public void SetFloat(string name, float value) => SetFloat(StringToHash(name), value);
        public float GetFloat(int id) => _floats.TryGetValue(id, out var v) ? v : 0f;
        public float GetFloat(string name) => GetFloat(StringToHash(name));

        // Rebind puts the parameters back to their defaults, as Unity's does.
        public void Rebind()
        {
            RebindCount++;
            _triggers.Clear();
            _bools.Clear();
            _ints.Clear();
            _floats.Clear();
        }
    }
}
