// Part of the plain stand-in for the Unity engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        private bool _activeSelf = true;
        internal bool _asset;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            AddComponentInternal(typeof(Transform), false);
            foreach (var type in components)
            {
                AddComponent(type);
            }
        }

        // Built by the cloner: no Transform yet, it is copied in.
        internal GameObject(bool bare)
        {
        }

        /// <summary>
        /// Any string is stored here, while Unity throws when the tag is not defined in its tag
        /// list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is kept here, while Unity accepts only layers 0 to 31.
        /// </summary>
        public int layer { get; set; }
        public GameObject gameObject => this;
        public Transform transform => _components.Count > 0 ? (Transform)_components[0] : null;
        public bool activeSelf => _activeSelf;

        public bool activeInHierarchy
        {
            get
            {
                for (var t = transform; t != null; t = t._parent)
                {
                    if (!t._gameObject._activeSelf)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        // In the scene (not part of a prefab), active and not destroyed: what gets messages, updates and contacts.
        internal bool IsLive => !_destroyed && activeInHierarchy && !transform.root._gameObject._asset;

        internal void SetActiveRaw(bool value)
        {
            _activeSelf = value;
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
            {
                return;
            }
            _activeSelf = value;
            if (value)
            {
                Engine.Activated(this);
            }
            else
            {
                Engine.Deactivated(this);
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type) => AddComponentInternal(type, true);

        private Component AddComponentInternal(Type type, bool activate)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(require.m_Type0) == null)
                {
                    AddComponent(require.m_Type0);
                }
            }
            if (type == typeof(RectTransform) && transform is Transform old && !(old is RectTransform))
            {
                var rect = new RectTransform();
                rect.TakeOver(old);
                return rect;
            }
            var component = (Component)Activator.CreateInstance(type, true);
            Attach(component);
            if (activate && component is MonoBehaviour mb && IsLive)
            {
                mb.Activate();
            }
            return component;
        }

        internal void Attach(Component component)
        {
            component._gameObject = this;
            _components.Add(component);
            Engine.Track(component);
        }

        public T GetComponent<T>() => _components.OfType<T>().FirstOrDefault();

        internal Component GetComponent(Type type) => _components.FirstOrDefault(type.IsInstanceOfType);

        public T[] GetComponents<T>() => _components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>(bool includeInactive = false) =>
            GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            found.AddRange(go._components.OfType<T>());
            foreach (var child in go.transform._children)
            {
                Collect(child._gameObject, includeInactive, found);
            }
        }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t._parent)
            {
                if (t._gameObject.activeInHierarchy && t._gameObject.GetComponent<T>() is T found)
                {
                    return found;
                }
            }
            return default;
        }
    }
}
