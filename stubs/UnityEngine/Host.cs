// Part of the plain stand-in for the Unity engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // The stand-in's own entry points (not Unity's): the host drives frames, input and assets through them.
    public static class Host
    {
        private static readonly List<string> _log = new List<string>();
        private static double _time;

        public static event Action<float> Tweens;
        public static event Action Resetting;

        public static IReadOnlyList<string> Log => _log;

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            _time += deltaTime;
            Time.time = (float)_time;
            Input.ApplyPending();
            Engine.RunStarts();
            Engine.RunUpdates("Update");
            Tweens?.Invoke(Time.deltaTime);
            Engine.RunUpdates("LateUpdate");
            // Unity's player loop runs FixedUpdate and the physics step, with its trigger
            // messages, before Update; here there is no FixedUpdate, and triggers come after
            // LateUpdate.
            Contacts.Run();
            Engine.ProcessDestroys();
            Input.EndFrame();
        }

        public static void Run(float seconds, float deltaTime = 1f / 60f)
        {
            double left = seconds;
            while (left > 1e-7)
            {
                float step = (float)Math.Min(deltaTime, left);
                Frame(step);
                left -= step;
            }
        }

        public static void Reset()
        {
            Engine.Reset();
            _time = 0;
            Time.Reset();
            Input.Reset();
            Screen.Reset();
            PlayerPrefs.DeleteAll();
            Resources.Reset();
            _log.Clear();
            Application.internetReachability = NetworkReachability.NotReachable;
            Random.Reset();
            Resetting?.Invoke();
        }

        public static GameObject CreatePrefab(string name)
        {
            var prefab = new GameObject(name);
            prefab._asset = true;
            return prefab;
        }

        public static Sprite CreateSprite(string name, float width, float height)
        {
            var sprite = CreateAsset<Sprite>(name);
            sprite.Set(new Rect(0f, 0f, width, height));
            return sprite;
        }

        public static T CreateAsset<T>(string name) where T : Object
        {
            if (typeof(T) == typeof(GameObject))
            {
                return CreatePrefab(name) as T;
            }
            var asset = typeof(ScriptableObject).IsAssignableFrom(typeof(T))
                ? (T)(Object)ScriptableObject.CreateInstance(typeof(T))
                : (T)Activator.CreateInstance(typeof(T), true);
            asset.name = name;
            return asset;
        }

        public static void PlaceResource(string path, Object asset) => Resources.Place(path, asset);

        public static void SetKey(KeyCode key, bool down) => Input.Pend(key, down);

        public static void SetMouseButton(int button, bool down) => Input.Pend(KeyCode.Mouse0 + button, down);

        public static void SetMousePosition(Vector3 screenPosition) => Input.PendMouse(screenPosition);

        public static void SetScreenSize(int width, int height) => Screen.Set(width, height);

        public static void SetInternetReachability(NetworkReachability reachability) =>
            Application.internetReachability = reachability;

        internal static void Write(string line)
        {
            _log.Add(line);
            Console.WriteLine(line);
        }
    }
}
