// Part of the plain stand-in for the Unity engine.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        [SerializeField] private bool _isTrigger;
        [SerializeField] private Vector2 _offset;

        public bool isTrigger
        {
            get => _isTrigger;
            set => _isTrigger = value;
        }

        public Vector2 offset
        {
            get => _offset;
            set => _offset = value;
        }

        internal virtual Vector2 Size => Vector2.zero;

        public Bounds bounds
        {
            get
            {
                var scale = transform.lossyScale;
                // Size is scaled but not rotated; Unity's bounds enclose the rotated box.
                var size = new Vector3(Size.x * Mathf.Abs(scale.x), Size.y * Mathf.Abs(scale.y), 0f);
                return new Bounds(transform.TransformPoint(_offset), size);
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        [SerializeField] private Vector2 _size = Vector2.one;

        public Vector2 size
        {
            get => _size;
            set => _size = value;
        }

        internal override Vector2 Size => _size;
    }

    // Plain trigger contacts: a pair enters once when its bounds begin to overlap (in x and y).
    internal static class Contacts
    {
        private static readonly HashSet<(Collider2D, Collider2D)> _touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Reset() => _touching.Clear();

        internal static void Run()
        {
            var colliders = Engine.LiveComponents().OfType<Collider2D>().Where(c => c.enabled).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    var a = colliders[i];
                    var b = colliders[j];
                    // Unity sends trigger messages only when one of the pair has a Rigidbody2D;
                    // here none is needed, and only OnTriggerEnter2D is ever sent, never Stay or
                    // Exit.
                    if ((!a.isTrigger && !b.isTrigger) || a.gameObject == b.gameObject || !Overlap(a.bounds, b.bounds))
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (!_touching.Contains((a, b)))
                    {
                        entered.Add((a, b));
                    }
                }
            }
            _touching.Clear();
            _touching.UnionWith(now);
            foreach (var (a, b) in entered)
            {
                Send(a.gameObject, b);
                Send(b.gameObject, a);
            }
        }

        private static bool Overlap(Bounds a, Bounds b) =>
            a.min.x <= b.max.x && a.max.x >= b.min.x && a.min.y <= b.max.y && a.max.y >= b.min.y;

        private static void Send(GameObject receiver, Collider2D other)
        {
            foreach (var mb in receiver.GetComponents<MonoBehaviour>())
            {
                if (!mb._destroyed && mb._awoken)
                {
                    mb.InvokeMessage("OnTriggerEnter2D", other);
                }
            }
        }
    }
}
