// Stand-in for the DOTween tween library (DG.Tweening): linear tweens, stepped by the engine's player loop in game time.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal UnityEngine.Object target;
        internal Action onUpdate, onComplete;
        internal int loops = 1, loopsDone;
        internal bool killed, nested, doneInLoop;
        float elapsed;

        internal abstract float Duration { get; }
        // Sets the values for a time inside one loop (0 to Duration).
        internal abstract void Render(float time);
        // Puts the values back to where they started (a loop restarts).
        internal abstract void Rewind();
        internal virtual bool TargetDestroyed => !(target is null) && target == null;

        public void Kill(bool complete = false)
        {
            if (killed) return;
            killed = true;
            if (complete)
            {
                Render(Duration);
                onComplete?.Invoke();
            }
        }

        // Moves the tween on by dt; true once every loop is over.
        internal bool Advance(float dt)
        {
            elapsed += dt;
            while (true)
            {
                float d = Duration;
                if (elapsed < d)
                {
                    Render(elapsed);
                    onUpdate?.Invoke();
                    return false;
                }
                Render(d);
                onUpdate?.Invoke();
                if (killed) return true;
                if (loops >= 0 && ++loopsDone >= Math.Max(loops, 1))
                {
                    killed = true;
                    onComplete?.Invoke();
                    return true;
                }
                elapsed -= d;
                Rewind();
                if (d <= 0) return false;
            }
        }
    }

    public class Tweener : Tween
    {
        readonly float duration;
        Action capture;
        Action<float> apply;
        bool started;

        internal Tweener(UnityEngine.Object target, float duration) { this.target = target; this.duration = duration; }

        // get is read when the tween first runs; lerp gives the value at progress 0 to 1 from that start.
        internal static Tweener Make<T>(UnityEngine.Object target, Func<T> get, Action<T> set, Func<T, float, T> lerp, float duration)
        {
            var tw = new Tweener(target, duration);
            T start = default;
            tw.capture = () => start = get();
            tw.apply = p => set(lerp(start, p));
            DOTween.Add(tw);
            return tw;
        }

        internal override float Duration => duration;

        internal override void Render(float time)
        {
            if (!started) { started = true; capture(); }
            // Progress is linear here, while the library's default ease is OutQuad, which starts
            // fast and slows toward the end, so midway values differ.
            apply(duration > 0 ? Math.Min(time / duration, 1f) : 1f);
        }

        internal override void Rewind()
        {
            if (started) apply(0);
            doneInLoop = false;
        }
    }

    public class Sequence : Tween
    {
        readonly List<(float at, Tween tween)> items = new List<(float, Tween)>();
        float lastAt;

        internal override float Duration
        {
            get
            {
                float d = 0;
                foreach (var (at, t) in items) d = Math.Max(d, at + t.Duration);
                return d;
            }
        }

        internal override bool TargetDestroyed => items.Exists(i => i.tween.TargetDestroyed);

        public Sequence Append(Tween t) => Insert(Duration, t);

        public Sequence Join(Tween t) => Insert(lastAt, t);

        Sequence Insert(float at, Tween t)
        {
            t.nested = true;
            lastAt = at;
            items.Add((at, t));
            return this;
        }

        internal override void Render(float time)
        {
            foreach (var (at, t) in items)
            {
                if (time < at || t.doneInLoop) continue;
                float local = Math.Min(time - at, t.Duration);
                t.Render(local);
                t.onUpdate?.Invoke();
                if (local >= t.Duration)
                {
                    t.doneInLoop = true;
                    t.onComplete?.Invoke();
                }
            }
        }

        internal override void Rewind()
        {
            for (int i = items.Count - 1; i >= 0; i--) items[i].tween.Rewind();
            doneInLoop = false;
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween t) => tweens.Add(t);

        // Called by the player loop once per frame with the game-time delta.
        internal static void Step(float deltaTime)
        {
            foreach (var t in tweens.ToArray())
            {
                if (t.killed || t.nested) continue;
                if (t.TargetDestroyed) t.killed = true;
                else t.Advance(deltaTime);
            }
            tweens.RemoveAll(t => t.killed || t.nested);
        }

        // Called when the engine is reset: every tween is dropped.
        internal static void Clear() => tweens.Clear();

        internal static int KillTarget(UnityEngine.Object target, bool complete)
        {
            int n = 0;
            foreach (var t in tweens.ToArray())
            {
                if (t.killed || t.nested || !ReferenceEquals(t.target, target)) continue;
                t.Kill(complete);
                n++;
            }
            return n;
        }

        public static Tweener To(Func<int> getter, Action<int> setter, int endValue, float duration) =>
            Tweener.Make(null, getter, setter, (s, p) => (int)Math.Round(s + (endValue - s) * (double)p), duration);

        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration) =>
            Tweener.Make(null, getter, setter, (s, p) => s + (endValue - s) * p, duration);

        public static Sequence Sequence()
        {
            var s = new Sequence();
            Add(s);
            return s;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, Action action) where T : Tween { t.onComplete = action; return t; }

        public static T OnUpdate<T>(this T t, Action action) where T : Tween { t.onUpdate = action; return t; }

        // -1 loops for ever; each loop restarts from the start values.
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
    }

    public static class ShortcutExtensions
    {
        public static int DOKill(this Component target, bool complete = false) => DOTween.KillTarget(target, complete);

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration) =>
            Tweener.Make(t, () => t.localPosition, v => t.localPosition = v, (s, p) => s + (endValue - s) * p, duration);

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration) =>
            Tweener.Make(t, () => t.localPosition.x, x => { var v = t.localPosition; v.x = x; t.localPosition = v; },
                (s, p) => s + (endValue - s) * p, duration);

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration) =>
            Tweener.Make(t, () => t.localPosition.y, y => { var v = t.localPosition; v.y = y; t.localPosition = v; },
                (s, p) => s + (endValue - s) * p, duration);

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
            Tweener.Make(t, () => t.localScale, v => t.localScale = v, (s, p) => s + (endValue - s) * p, duration);

        // Shakes the scale by punch, vibrato times, swinging back by elasticity, and ends at the start scale.
        public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato, float elasticity) =>
            Tweener.Make(t, () => t.localScale, v => t.localScale = v, (s, p) =>
            {
                // The punch here is a sine whose swing shrinks linearly. The library plays a
                // series of decaying keyframes instead, so the shape of the shake differs, though
                // both end at the start scale.
                float w = MathF.Sin(p * MathF.PI * Math.Max(vibrato, 1));
                return s + punch * ((1 - p) * (w < 0 ? w * elasticity : w));
            }, duration);

        public static Tweener DOColor(this Graphic g, Color endValue, float duration) =>
            Tweener.Make(g, () => g.color, c => g.color = c, (s, p) => Color.Lerp(s, endValue, p), duration);

        public static Tweener DOFade(this Graphic g, float endValue, float duration) =>
            Tweener.Make(g, () => g.color.a, a => { var c = g.color; c.a = a; g.color = c; }, (s, p) => s + (endValue - s) * p, duration);

        public static Tweener DOFade(this CanvasGroup cg, float endValue, float duration) =>
            Tweener.Make(cg, () => cg.alpha, a => cg.alpha = a, (s, p) => s + (endValue - s) * p, duration);
    }
}
