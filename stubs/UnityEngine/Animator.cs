// Part of the plain stand-in for the Unity engine.
using System.Collections.Generic;

namespace UnityEngine
{
    // Keeps the parameters it is given and records triggers; plays nothing.
    public class Animator : Behaviour
    {
        private static readonly Dictionary<int, string> _names = new Dictionary<int, string>();
        private readonly List<int> _triggerLog = new List<int>();
        private readonly Dictionary<int, bool> _bools = new Dictionary<int, bool>();

        public IReadOnlyList<int> TriggerLog => _triggerLog;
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
                _names[(int)hash] = name;
                return (int)hash;
            }
        }

        public static string HashName(int hash) => _names.TryGetValue(hash, out var name) ? name : hash.ToString();

        public void SetTrigger(int id) => _triggerLog.Add(id);

        public void SetBool(int id, bool value) => _bools[id] = value;
        public bool GetBool(int id) => _bools.TryGetValue(id, out var v) && v;

        // Rebind puts the parameters back to their defaults, as Unity's does.
        public void Rebind() => _bools.Clear();
    }
}
