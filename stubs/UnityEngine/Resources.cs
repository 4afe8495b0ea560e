// Part of the plain stand-in for the Unity engine.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();

        private static Object Load(string path) => _assets.TryGetValue(path, out var asset) && asset != null ? asset : null;

        /// <summary>
        /// Paths must match a placed key exactly, and nothing is read from Resources folders.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            var asset = Load(path);
            if (asset is T found)
            {
                return found;
            }
            return asset is GameObject go && typeof(Component).IsAssignableFrom(typeof(T)) ? go.GetComponent<T>() : null;
        }

        internal static void Place(string path, Object asset) => _assets[path] = asset;

        internal static void Reset() => _assets.Clear();
    }
}
