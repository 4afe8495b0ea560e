// Part of the plain stand-in for the Unity engine.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // The stand-in's own bookkeeping behind Host: every object, the components in creation order, pending destroys.
    internal static class Engine
    {
        internal static readonly HashSet<Object> All = new HashSet<Object>(ReferenceEqualityComparer.Instance);
        internal static readonly List<Component> Components = new List<Component>();
        private static readonly List<(Object obj, float time)> _destroys = new List<(Object, float)>();

        internal static void Register(Object obj) => All.Add(obj);

        internal static void Track(Component component) => Components.Add(component);

        internal static void Forget(Component component)
        {
            Components.Remove(component);
            All.Remove(component);
            component._destroyed = true;
        }

        // Awake/OnEnable for the scripts of a subtree that has become live, parents first.
        internal static void Activated(GameObject root)
        {
            if (!root.IsLive)
            {
                return;
            }
            foreach (var component in root._components.ToArray())
            {
                if (component is MonoBehaviour mb && !mb._destroyed && root.IsLive)
                {
                    mb.Activate();
                }
            }
            foreach (var child in root.transform._children.ToArray())
            {
                Activated(child._gameObject);
            }
        }

        internal static void Deactivated(GameObject root)
        {
            if (root.IsLive)
            {
                return;
            }
            foreach (var component in root._components.ToArray())
            {
                (component as MonoBehaviour)?.Deactivate();
            }
            foreach (var child in root.transform._children.ToArray())
            {
                Deactivated(child._gameObject);
            }
        }

        internal static void QueueDestroy(Object obj, float delay) => _destroys.Add((obj, Time.time + delay));

        internal static void ProcessDestroys()
        {
            // OnDestroy may destroy more; those go in the same pass.
            while (true)
            {
                var due = _destroys.Where(d => d.time <= Time.time).ToList();
                if (due.Count == 0)
                {
                    return;
                }
                _destroys.RemoveAll(d => d.time <= Time.time);
                foreach (var (obj, _) in due)
                {
                    DestroyNow(obj);
                }
            }
        }

        private static void DestroyNow(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            switch (obj)
            {
                case GameObject go:
                    SendDestroy(go);
                    go.transform.SetParentRaw(null, -1);
                    MarkDestroyed(go);
                    break;
                // A Transform is skipped without a word; Unity also refuses to destroy one, but
                // logs an error.
                case Transform _:
                    break;
                case Component component:
                    SendDestroy(component);
                    component._gameObject._components.Remove(component);
                    Forget(component);
                    break;
                default:
                    obj._destroyed = true;
                    All.Remove(obj);
                    break;
            }
        }

        private static void SendDestroy(GameObject go)
        {
            foreach (var component in go._components.ToArray())
            {
                SendDestroy(component);
            }
            foreach (var child in go.transform._children.ToArray())
            {
                SendDestroy(child._gameObject);
            }
        }

        private static void SendDestroy(Component component)
        {
            if (component is MonoBehaviour mb && mb._awoken && !mb._destroyed)
            {
                mb.Deactivate();
                mb.InvokeMessage("OnDestroy");
            }
        }

        private static void MarkDestroyed(GameObject go)
        {
            foreach (var child in go.transform._children.ToArray())
            {
                MarkDestroyed(child._gameObject);
            }
            foreach (var component in go._components)
            {
                Forget(component);
            }
            go._destroyed = true;
            All.Remove(go);
        }

        // A snapshot of the components in the scene, active and not destroyed.
        internal static Component[] LiveComponents() => Components.Where(c => c.gameObject.IsLive).ToArray();

        private static IEnumerable<MonoBehaviour> Behaviours() => Components.OfType<MonoBehaviour>().ToArray();

        internal static void RunStarts()
        {
            foreach (var mb in Behaviours())
            {
                if (!mb._started && mb.CanRun)
                {
                    mb._started = true;
                    mb.InvokeMessage("Start");
                }
            }
        }

        internal static void RunUpdates(string message)
        {
            foreach (var mb in Behaviours())
            {
                if (mb._started && mb.CanRun)
                {
                    mb.InvokeMessage(message);
                }
            }
        }

        internal static void Reset()
        {
            // The scene is unloaded: its scripts get OnDisable and OnDestroy, as in Unity.
            foreach (var root in All.OfType<GameObject>().Where(g => g.transform.parent == null && !g._asset).ToArray())
            {
                SendDestroy(root);
            }
            foreach (var obj in All.ToArray())
            {
                obj._destroyed = true;
            }
            All.Clear();
            Components.Clear();
            _destroys.Clear();
            Contacts.Reset();
        }
    }
}
