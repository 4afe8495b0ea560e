// Part of the small working replacement for DOTween: the base of every tween, with its clock and loops.
using System;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal float Delay;
        internal float Duration;
        internal Ease EaseType;
        internal int Loops = 1;
        internal LoopType LoopKind = LoopType.Restart;
        internal bool AutoKill = true;
        internal object Target;
        internal Sequence Parent;
        internal bool Active = true;
        internal bool Playing = true;
        internal bool Backwards;
        /// <summary>
        /// DOTween also offers OnPlay, OnPause, OnRewind and OnStepComplete; this stub keeps only
        /// these four, so the end of a single loop and a backwards play reaching the start fire
        /// nothing.
        /// </summary>
        internal TweenCallback OnStartCallback;
        internal TweenCallback OnUpdateCallback;
        internal TweenCallback OnCompleteCallback;
        internal TweenCallback OnKillCallback;

        private float _delayElapsed;
        // Played time over all loops, delay excluded; _loop is the loop last rendered.
        private float _position;
        private int _loop;
        private bool _startedUp;
        private bool _startFired;
        // The next render includes its start time, so callbacks at 0 fire after a start, rewind or loop restart.
        private bool _fresh = true;
        private bool _completeFired;

        internal Tween(Ease ease)
        {
            EaseType = ease;
            TweenManager.Add(this);
        }

        internal bool IsInfinite => Loops < 0;

        internal float FullDuration => IsInfinite ? float.PositiveInfinity : Math.Max(0f, Duration) * Loops;

        internal bool IsControllable => Active && Parent == null;

        // Reads the start values from the target.
        internal abstract void Startup();

        // Renders the content between two eased fractions of one loop.
        internal abstract void Render(float from, float to, bool includeFrom);

        // Puts the target back to the start values recorded at startup; also run when a loop restarts.
        internal abstract void ResetToStart();

        internal virtual void KillNested()
        {
        }

        internal void Tick(float deltaTime)
        {
            if (!Playing)
            {
                return;
            }
            if (!Backwards && _delayElapsed < Delay)
            {
                _delayElapsed += deltaTime;
                if (_delayElapsed < Delay)
                {
                    return;
                }
                deltaTime = _delayElapsed - Delay;
            }
            if (Backwards && !_startedUp)
            {
                Playing = false;
                return;
            }
            Goto(_position + (Backwards ? -deltaTime : deltaTime));
            if (Active)
            {
                AfterMove();
            }
        }

        internal void NestedGoto(float time)
        {
            time = Math.Clamp(time, 0f, FullDuration);
            if (_startedUp && !_fresh && time == _position)
            {
                return;
            }
            Goto(time);
            if (Active)
            {
                AfterMove();
            }
        }

        private void Goto(float to)
        {
            if (!_startedUp)
            {
                _startedUp = true;
                Startup();
            }
            if (!_startFired)
            {
                _startFired = true;
                OnStartCallback?.Invoke();
                if (!Active)
                {
                    return;
                }
            }
            if (Duration <= 0f)
            {
                RenderPlayed(0, 0f, 0f);
                _position = 0f;
                if (IsInfinite && Active)
                {
                    BeginLoop();
                }
                return;
            }
            to = Math.Clamp(to, 0f, FullDuration);
            int toLoop = to <= 0f ? 0 : (int)Math.Ceiling(to / Duration) - 1;
            if (!IsInfinite)
            {
                toLoop = Math.Min(toLoop, Loops - 1);
            }
            float toTime = Math.Clamp(to - toLoop * Duration, 0f, Duration);
            float fromTime = _position - _loop * Duration;
            while (_loop < toLoop && Active)
            {
                RenderPlayed(_loop, fromTime, Duration);
                _loop++;
                fromTime = 0f;
                BeginLoop();
            }
            while (_loop > toLoop && Active)
            {
                RenderPlayed(_loop, fromTime, 0f);
                _loop--;
                fromTime = Duration;
            }
            _position = to;
            if (Active)
            {
                RenderPlayed(_loop, fromTime, toTime);
            }
            // Keeps an endless tween's clock small, dropping an even number of loops so Yoyo keeps its side.
            if (IsInfinite && _loop >= 2)
            {
                int drop = _loop - _loop % 2;
                _loop -= drop;
                _position -= drop * Duration;
            }
        }

        private void BeginLoop()
        {
            // Every loop kind except Yoyo resets to the start values, so DOTween's Incremental
            // looping, which carries on from the previous loop's end, does not happen here.
            if (LoopKind != LoopType.Yoyo)
            {
                _fresh = true;
                ResetToStart();
            }
        }

        private void RenderPlayed(int loop, float fromTime, float toTime)
        {
            bool mirror = LoopKind == LoopType.Yoyo && loop % 2 == 1;
            float from = Duration <= 0f ? 1f : (mirror ? Duration - fromTime : fromTime) / Duration;
            float to = Duration <= 0f ? 1f : (mirror ? Duration - toTime : toTime) / Duration;
            bool includeFrom = _fresh;
            _fresh = false;
            Render(EaseCurves.Evaluate(EaseType, from), EaseCurves.Evaluate(EaseType, to), includeFrom);
        }

        private void AfterMove()
        {
            OnUpdateCallback?.Invoke();
            if (!Active)
            {
                return;
            }
            if (IsComplete)
            {
                if (_completeFired)
                {
                    return;
                }
                _completeFired = true;
                OnCompleteCallback?.Invoke();
                if (Parent == null && Active)
                {
                    if (AutoKill)
                    {
                        KillInternal(true);
                    }
                    else
                    {
                        Playing = false;
                    }
                }
                return;
            }
            _completeFired = false;
            if (Backwards && _position <= 0f && Parent == null)
            {
                Playing = false;
            }
        }

        internal bool IsComplete => _startedUp && !IsInfinite && _position >= FullDuration;

        private bool AtEnd(bool backwards) => backwards ? _position <= 0f : IsComplete;

        internal void Rewind()
        {
            _position = 0f;
            _loop = 0;
            _fresh = true;
            _completeFired = false;
            if (_startedUp)
            {
                ResetToStart();
            }
        }

        internal void DoPlay(bool? backwards)
        {
            Backwards = backwards ?? Backwards;
            Playing = !AtEnd(Backwards);
        }

        internal void DoRestart(bool includeDelay)
        {
            Rewind();
            _delayElapsed = includeDelay ? 0f : Delay;
            Backwards = false;
            Playing = true;
        }

        internal void DoComplete()
        {
            if (IsInfinite || (IsComplete && _completeFired))
            {
                return;
            }
            Goto(FullDuration);
            if (Active)
            {
                AfterMove();
            }
        }

        internal void KillInternal(bool fireOnKill)
        {
            if (!Active)
            {
                return;
            }
            Active = false;
            Playing = false;
            KillNested();
            if (fireOnKill)
            {
                OnKillCallback?.Invoke();
            }
        }

        // Over all loops; an endless tween gives the part of its current loop.
        internal float Elapsed()
        {
            if (Duration <= 0f)
            {
                return IsComplete ? 1f : 0f;
            }
            if (!IsInfinite)
            {
                return _position / FullDuration;
            }
            return (_position - _loop * Duration) / Duration;
        }
    }
}
