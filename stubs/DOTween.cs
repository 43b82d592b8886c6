// Stand-in for DOTween (DG.Tweening), a library that can't be had here: a small working replacement.
// Tweens move a Transform with the engine's frames (scaled time), ease, loop, call back on completion,
// and stop when their object is destroyed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, InQuint }

    public enum RotateMode { Fast, FastBeyond360 }

    public delegate void TweenCallback();

    public class Tweener
    {
        internal static List<Tweener> all = new List<Tweener>();

        private Transform target;
        private Func<Vector3> getter;
        private Action<Vector3> setter;
        private Vector3 from, to;
        private float duration, elapsed;
        private bool started;
        /// <summary>
        /// The ease starts at Linear here, whereas DOTween's default ease is OutQuad.
        /// </summary>
        private Ease ease;
        private int loops = 1;
        private TweenCallback onComplete;

        internal Tweener(Transform target, Func<Vector3> getter, Action<Vector3> setter, Vector3 to, float duration)
        {
            this.target = target; this.getter = getter; this.setter = setter; this.to = to; this.duration = duration;
            all.Add(this);
        }

        public Tweener SetEase(Ease ease) { this.ease = ease; return this; }
        public Tweener SetLoops(int loops) { this.loops = loops; return this; }
        public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }

        internal static void Step(float deltaTime)
        {
            foreach (Tweener t in all.ToArray())
            {
                if (t.target == null) { all.Remove(t); continue; }
                if (!t.started) { t.started = true; t.from = t.getter(); }
                t.elapsed += deltaTime;
                float p = Math.Min(t.elapsed / t.duration, 1f);
                t.setter(t.from + (t.to - t.from) * (t.ease == Ease.InQuint ? p * p * p * p * p : p));
                if (p < 1) continue;
                if (t.loops == -1 || --t.loops > 0) { t.elapsed -= t.duration; continue; }
                all.Remove(t);
                t.onComplete?.Invoke();
            }
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// snapping is ignored here; in DOTween, true rounds the moved values to whole numbers.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return new Tweener(target, () => target.position, v => target.position = v, endValue, duration);
        }

        /// <summary>
        /// mode is ignored, and angles are lerped as given; in DOTween, Fast takes the shortest
        /// way.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return new Tweener(target, () => target.rotation.eulerAngles, v => target.rotation = Quaternion.Euler(v.x, v.y, v.z), endValue, duration);
        }
    }
}
