// Tween stand-in (DG.Tweening): the tween types. A tween waits out its delay, reads its start
// value, then sets its target each frame until its loops are done, and calls OnComplete.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        OutBack
    }

    public enum RotateMode
    {
        /// <summary>The end value is added to the start rotation, in local axes.</summary>
        LocalAxisAdd
    }

    public abstract class Tween
    {
        internal float delay;
        internal int loops = 1;
        internal Ease ease = Ease.Linear;
        internal TweenCallback onComplete;
        /// <summary>Time since the tween began playing, its delay included.</summary>
        internal float position;
        internal bool started;
        internal bool finished;

        protected Tween()
        {
            TweenManager.Add(this);
        }

        /// <summary>Length of one loop, without the delay.</summary>
        internal abstract float duration { get; }

        internal abstract void Begin();

        internal abstract void Render(float loopTime);

        internal virtual bool targetGone
        {
            get { return false; }
        }

        /// <summary>Moves the tween to a time counted from its start; true once it is over (done or its
        /// target destroyed).</summary>
        internal bool Goto(float time)
        {
            if (finished)
            {
                return true;
            }

            if (targetGone)
            {
                finished = true;
                return true;
            }

            position = time;
            if (time < delay)
            {
                return false;
            }

            if (!started)
            {
                started = true;
                Begin();
            }

            float elapsed = time - delay;
            float length = duration;
            int loopsDone = length > 0f ? (int) (elapsed / length) : int.MaxValue;
            if (loops >= 0 && loopsDone >= loops || length <= 0f)
            {
                Render(length);
                finished = true;
                if (onComplete != null)
                {
                    onComplete();
                }

                return true;
            }

            Render(elapsed - loopsDone * length);
            return false;
        }

        internal static float Evaluate(Ease ease, float t)
        {
            if (ease == Ease.OutBack)
            {
                const float c1 = 1.70158f;
                const float c3 = c1 + 1f;
                float u = t - 1f;
                return 1f + c3 * u * u * u + c1 * u * u;
            }

            return t;
        }
    }

    /// <summary>Tweens one value of a target between the start value read when it begins and an end
    /// value.</summary>
    public class Tweener : Tween
    {
        private readonly UnityEngine.Object _target;
        private readonly float _duration;
        private readonly Action _begin;
        private readonly Action<float> _apply;

        internal Tweener(UnityEngine.Object target, float duration, Action begin, Action<float> apply)
        {
            _target = target;
            _duration = duration;
            _begin = begin;
            _apply = apply;
        }

        internal override float duration
        {
            get { return _duration; }
        }

        internal override bool targetGone
        {
            get { return _target == null; }
        }

        internal override void Begin()
        {
            _begin();
        }

        internal override void Render(float loopTime)
        {
            float t = _duration > 0f ? Mathf.Clamp01(loopTime / _duration) : 1f;
            _apply(Evaluate(ease, t));
        }
    }

    /// <summary>Plays tweens and callbacks placed on one timeline.</summary>
    public sealed class Sequence : Tween
    {
        private readonly List<KeyValuePair<float, Tween>> _tweens = new List<KeyValuePair<float, Tween>>();
        private readonly List<KeyValuePair<float, TweenCallback>> _callbacks = new List<KeyValuePair<float, TweenCallback>>();
        private int _callbacksFired;
        private float _duration;

        internal Sequence()
        {
        }

        internal override float duration
        {
            get { return _duration; }
        }

        internal override void Begin()
        {
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            TweenManager.Remove(t);
            _tweens.Add(new KeyValuePair<float, Tween>(atPosition, t));
            float end = atPosition + t.delay + (t.loops < 0 ? 0f : t.duration * t.loops);
            _duration = Mathf.Max(_duration, end);
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            _callbacks.Add(new KeyValuePair<float, TweenCallback>(_duration, callback));
            return this;
        }

        internal override void Render(float loopTime)
        {
            foreach (var entry in _tweens)
            {
                entry.Value.Goto(loopTime - entry.Key);
            }

            while (_callbacksFired < _callbacks.Count && _callbacks[_callbacksFired].Key <= loopTime)
            {
                _callbacks[_callbacksFired++].Value();
            }
        }
    }
}
