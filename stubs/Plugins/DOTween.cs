// Stand-in for the DOTween tweening plug-in (DG.Tweening), not the plug-in itself: tweens that the
// scripts start run over time in the engine's frame loop (scaled time), wait out their delay, take
// their start value when they begin, and fire OnComplete once at the end. A tween whose target
// object was destroyed is dropped. Only the members the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease { OutQuad, Linear, InBack, OutBack, OutCirc, InOutElastic }

    public abstract class Tween
    {
        internal object id, target;
        internal float delay, duration, elapsed;
        internal Ease ease = Ease.OutQuad; // the plug-in's default ease
        internal TweenCallback onComplete;
        internal bool active = true;
        internal Func<Action<float>> begin; // reads the start value, gives the setter of eased progress
        Action<float> apply;

        /// <summary>Moves the tween on by dt; true when it has ended.</summary>
        internal bool Step(float dt)
        {
            elapsed += dt;
            if (elapsed < delay) return false;
            if (apply == null) apply = begin();
            float k = duration <= 0 ? 1 : Math.Min(1f, (elapsed - delay) / duration);
            apply(k >= 1 ? 1 : Evaluate(ease, k));
            return k >= 1;
        }

        internal void Finish()
        {
            if (apply == null) apply = begin();
            apply(1);
            active = false;
            if (onComplete != null) onComplete();
        }

        static float Evaluate(Ease e, float t)
        {
            const float s = 1.70158f;
            switch (e)
            {
                case Ease.Linear: return t;
                case Ease.InBack: return t * t * ((s + 1) * t - s);
                case Ease.OutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
                case Ease.OutCirc: t -= 1; return (float)Math.Sqrt(1 - t * t);
                case Ease.InOutElastic:
                    {
                        const float p = 0.45f, q = p / 4;
                        t = t * 2 - 1;
                        double w = Math.Sin((t - q) * 2 * Math.PI / p);
                        return t < 0 ? (float)(-0.5 * Math.Pow(2, 10 * t) * w) : (float)(Math.Pow(2, -10 * t) * w * 0.5 + 1);
                    }
                default: return t * (2 - t);
            }
        }
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static float lastTime;
        static bool started; // false again after a restart of the program (tests reset statics)

        internal static Tweener Add(object target, float duration, Func<Action<float>> begin)
        {
            // Engine.Reset clears the frame hooks and starts time over: tweens of the old run go.
            if (Time.time < lastTime || !started) tweens.Clear();
            lastTime = Time.time; started = true;
            Engine.FrameHooks -= Update;
            Engine.FrameHooks += Update;
            var t = new Tweener { target = target, duration = duration, begin = begin };
            tweens.Add(t);
            return t;
        }

        static void Update(float dt)
        {
            lastTime = Time.time;
            foreach (var t in tweens.ToArray())
            {
                if (!t.active) continue;
                if (t.target is UnityEngine.Object o && o == null) { Kill(t); continue; }
                if (t.Step(dt)) { tweens.Remove(t); t.Finish(); }
            }
        }

        static void Kill(Tween t) { t.active = false; tweens.Remove(t); }

        static List<Tween> Matching(object idOrTarget)
        {
            return tweens.Where(t => t.active && (Equals(t.id, idOrTarget) || ReferenceEquals(t.target, idOrTarget))).ToList();
        }

        static int Complete(List<Tween> list)
        {
            foreach (var t in list) tweens.Remove(t);
            foreach (var t in list) if (t.active) t.Finish();
            return list.Count;
        }

        internal static int KillTarget(object target, bool complete)
        {
            var list = tweens.Where(t => t.active && ReferenceEquals(t.target, target)).ToList();
            if (complete) return Complete(list);
            foreach (var t in list) Kill(t);
            return list.Count;
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return Add(null, duration, () => { int a = getter(); return k => setter((int)Math.Round(a + (endValue - a) * (double)k)); });
        }

        public static bool IsTweening(object targetOrId) { return Matching(targetOrId).Count > 0; }
        /// <summary>Sends every running tween to its end, firing OnComplete.</summary>
        public static int Complete() { return Complete(tweens.Where(t => t.active).ToList()); }
        public static int Complete(object targetOrId) { return Complete(Matching(targetOrId)); }
    }

    public static class ShortcutExtensions
    {
        static Tweener Move(Transform tr, float end, float duration, int axis)
        {
            return DOTween.Add(tr, duration, () =>
            {
                float a = axis == 0 ? tr.position.x : tr.position.y;
                return k =>
                {
                    var p = tr.position; float v = a + (end - a) * k;
                    if (axis == 0) p.x = v; else p.y = v;
                    tr.position = p;
                };
            });
        }
        public static Tweener DOMoveX(this Transform target, float endValue, float duration) { return Move(target, endValue, duration, 0); }
        public static Tweener DOMoveY(this Transform target, float endValue, float duration) { return Move(target, endValue, duration, 1); }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(target, duration, () => { var a = target.localScale; return k => target.localScale = a + (endValue - a) * k; });
        }
        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return DOTween.Add(target, duration, () =>
            {
                float a = target.localScale.x;
                return k => { var s = target.localScale; s.x = a + (endValue - a) * k; target.localScale = s; };
            });
        }
        public static Tweener DOFade(this Material target, float endValue, float duration)
        {
            return DOTween.Add(target, duration, () =>
            {
                float a = target.color.a;
                return k => { var c = target.color; c.a = a + (endValue - a) * k; target.color = c; };
            });
        }

        /// <summary>Kills the tweens whose target is this component (completing them first if asked).</summary>
        public static int DOKill(this Component target, bool complete = false) { return DOTween.KillTarget(target, complete); }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class TweenExtensions
    {
        /// <summary>False for null and for a tween that ended or was killed.</summary>
        public static bool IsActive(this Tween t) { return t != null && t.active; }
    }
}
