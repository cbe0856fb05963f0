// Stand-in for DOTween (DG.Tweening): local-position tweens advanced by EngineLoop in game time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Unset, Linear }

    public class Tween
    {
        internal Transform target;
        internal int axis;
        internal float from, to, duration, elapsed;
        internal bool begun, paused, killed;
        internal Ease ease = Ease.Linear;
        internal TweenCallback onComplete;
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        internal static Tweener Add(Transform target, int axis, float endValue, float duration)
        {
            Tweener t = new Tweener { target = target, axis = axis, to = endValue, duration = duration };
            tweens.Add(t);
            return t;
        }

        // Linear from the value at the first step to the end value; OnComplete once at the end.
        internal static void Advance(float dt)
        {
            int n = tweens.Count;
            for (int i = 0; i < n; i++)
            {
                Tween t = tweens[i];
                if (t.killed || t.paused) continue;
                if (!t.target) { t.killed = true; continue; }
                Vector3 p = t.target.localPosition;
                if (!t.begun) { t.begun = true; t.from = t.axis == 0 ? p.x : p.y; }
                t.elapsed += dt;
                bool done = t.elapsed + 1e-4f >= t.duration;
                float v = done ? t.to : t.from + (t.to - t.from) * (t.elapsed / t.duration);
                if (t.axis == 0) p.x = v; else p.y = v;
                t.target.localPosition = p;
                if (!done) continue;
                t.killed = true;
                if (t.onComplete == null) continue;
                try { t.onComplete(); }
                catch (Exception e) { EngineLoop.Report(e, t.target, "OnComplete"); }
            }
            tweens.RemoveAll(t => t.killed);
        }

        internal static int Each(Component target, Action<Tween> act)
        {
            if (!target) return 0;
            Transform tr = target.transform;
            int n = 0;
            foreach (Tween t in tweens)
                if (!t.killed && ReferenceEquals(t.target, tr)) { act(t); n++; }
            return n;
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// snapping is ignored here; DOTween rounds the values to whole numbers when it is true.
        /// </summary>
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.Add(target, 0, endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.Add(target, 1, endValue, duration);
        }

        public static int DOPause(this Component target) { return DOTween.Each(target, t => t.paused = true); }

        public static int DOPlay(this Component target) { return DOTween.Each(target, t => t.paused = false); }

        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Each(target, t =>
            {
                t.killed = true;
                if (!complete) return;
                Vector3 p = target.transform.localPosition;
                if (t.axis == 0) p.x = t.to; else p.y = t.to;
                target.transform.localPosition = p;
                t.onComplete?.Invoke();
            });
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            // The ease is stored but never read, so motion is always linear; DOTween applies it,
            // OutQuad by default.
            t.ease = ease;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}
