// Stands in for DOTween (DG.Tweening): only the tweens the game calls, stepped by the engine stand-in each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal Transform target;
        internal Func<Vector3> getter;
        internal Action<Vector3> setter;
        internal Vector3 from, to;
        internal float duration, delay, elapsed;
        internal int loops = 1;
        internal bool started;
        internal TweenCallback onComplete;

        public Tween SetLoops(int loops)
        {
            this.loops = loops;
            return this;
        }

        public Tween SetDelay(float delay)
        {
            this.delay = delay;
            return this;
        }

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        // Waits the delay, then plays from the value at that moment to the end value, loops times; true once done.
        internal bool Advance(float dt)
        {
            elapsed += dt;
            if (elapsed < delay)
            {
                return false;
            }
            if (!started)
            {
                from = getter();
                started = true;
            }
            float t = elapsed - delay;
            // In this stub a loops value of -1 ends the tween at its end value on its first step
            // after the delay, while DOTween repeats such a tween without end.
            if (t >= duration * loops)
            {
                setter(to);
                onComplete?.Invoke();
                return true;
            }
            setter(Vector3.Lerp(from, to, t % duration / duration));
            return false;
        }
    }

    public class Tweener : Tween
    {
        internal Tweener(Transform target, Func<Vector3> getter, Action<Vector3> setter, Vector3 to, float duration)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.to = to;
            this.duration = duration;
            TweenRunner.tweens.Add(this);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, () => target.position, v => target.position = v, endValue, duration);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration);
        }
    }

    internal static class TweenRunner
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        // Steps a copy of the list, so tweens started from OnComplete join from the next frame.
        internal static void Step(float dt)
        {
            foreach (var tween in tweens.ToArray())
            {
                if (tween.target == null || tween.Advance(dt))
                {
                    tweens.Remove(tween);
                }
            }
        }

        internal static void Clear()
        {
            tweens.Clear();
        }
    }
}
