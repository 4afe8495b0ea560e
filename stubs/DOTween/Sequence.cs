// Part of the small working replacement for DOTween: a timeline of nested tweens and callbacks.
using System.Collections.Generic;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        private sealed class Item
        {
            public float Time;
            public Tween Tween;
            public TweenCallback Callback;
        }

        // Sorted by time; items at the same time stay in insertion order.
        private readonly List<Item> _items = new List<Item>();
        private float _lastInsertTime;

        internal Sequence()
            : base(Ease.Linear)
        {
        }

        public Sequence Append(Tween t)
        {
            float at = Duration;
            if (AddTween(at, t))
            {
                _lastInsertTime = at;
            }
            return this;
        }

        public Sequence Join(Tween t)
        {
            AddTween(_lastInsertTime, t);
            return this;
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            if (AddTween(atPosition, t))
            {
                _lastInsertTime = atPosition;
            }
            return this;
        }

        // A negative interval moves the end back, as DOTween does; items past the end are cut off.
        public Sequence AppendInterval(float interval)
        {
            Duration = System.Math.Max(0f, Duration + interval);
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            return InsertCallback(Duration, callback);
        }

        public Sequence InsertCallback(float atPosition, TweenCallback callback)
        {
            if (callback != null && Active)
            {
                Add(new Item { Time = atPosition, Callback = callback });
                _lastInsertTime = atPosition;
                Duration = System.Math.Max(Duration, atPosition);
            }
            return this;
        }

        private bool AddTween(float atPosition, Tween t)
        {
            if (t == null || !t.Active || t.Parent != null || t == this || !Active)
            {
                return false;
            }
            t.Parent = this;
            // Nested delays become part of the timeline; endless loops would never let the parent go on.
            float time = atPosition + t.Delay;
            t.Delay = 0f;
            if (t.Loops < 0)
            {
                t.Loops = 1;
            }
            Add(new Item { Time = time, Tween = t });
            Duration = System.Math.Max(Duration, time + t.FullDuration);
            return true;
        }

        private void Add(Item item)
        {
            int i = _items.Count;
            while (i > 0 && _items[i - 1].Time > item.Time)
            {
                i--;
            }
            _items.Insert(i, item);
        }

        internal override void Startup()
        {
        }

        internal override void Render(float from, float to, bool includeFrom)
        {
            from *= Duration;
            to *= Duration;
            if (to >= from)
            {
                for (int i = 0; i < _items.Count && Active; i++)
                {
                    var item = _items[i];
                    if (item.Callback != null)
                    {
                        if ((item.Time > from || (includeFrom && item.Time == from)) && item.Time <= to)
                        {
                            item.Callback();
                        }
                    }
                    else if (to >= item.Time)
                    {
                        item.Tween.NestedGoto(Local(item, to));
                    }
                }
                return;
            }
            for (int i = _items.Count - 1; i >= 0 && Active; i--)
            {
                var item = _items[i];
                if (item.Callback != null)
                {
                    if (item.Time < from && item.Time >= to)
                    {
                        item.Callback();
                    }
                }
                else if (from > item.Time)
                {
                    item.Tween.NestedGoto(Local(item, to));
                }
            }
        }

        // The same float sum that set the sequence's end: once it is reached, the nested tween is at its end too,
        // even where to - item.Time falls short of its duration in float.
        private static float Local(Item item, float to) =>
            to >= item.Time + item.Tween.FullDuration ? item.Tween.FullDuration : to - item.Time;

        // Later items first, so an actor driven by several tweens ends at the first one's start.
        internal override void ResetToStart()
        {
            for (int i = _items.Count - 1; i >= 0; i--)
            {
                _items[i].Tween?.Rewind();
            }
        }

        internal override void KillNested()
        {
            foreach (var item in _items)
            {
                item.Tween?.KillInternal(false);
            }
        }
    }
}
