// Stand-in for the DOTween plug-in: real tweens over game time, updated by the engine once a frame
// after the scripts' Update, in the order made. Only the shortcuts and settings the scripts use.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { Linear, OutSine, Flash }

    public enum LoopType { Restart, Yoyo }

    public delegate void TweenCallback();

    public class Tween
    {
        internal Component target;
        internal float duration, delay, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease;
        internal bool paused;
        internal TweenCallback onComplete;
        /// <summary>Reads the start value at the first update and gives what applies a progress 0..1.</summary>
        internal Func<Action<float>> begin;
        internal Action<float> apply;
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        internal static Tweener To(Component target, float duration, Func<Action<float>> begin)
        {
            var tween = new Tweener { target = target, duration = duration, begin = begin };
            tweens.Add(tween);
            return tween;
        }

        internal static void Clear() { tweens.Clear(); }

        internal static int Kill(Component target, bool complete)
        {
            List<Tween> killed = tweens.FindAll(t => t.target == (object)target);
            tweens.RemoveAll(t => t.target == (object)target);
            if (complete)
                foreach (Tween t in killed) Finish(t);
            return killed.Count;
        }

        internal static void Step(float deltaTime)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!tweens.Contains(t)) continue;
                if (t.target == null) { tweens.Remove(t); continue; }
                if (t.paused) continue;
                t.elapsed += deltaTime;
                if (t.elapsed < t.delay) continue;
                float time = t.elapsed - t.delay;
                if (t.loops >= 0 && (t.duration <= 0 || time >= t.duration * t.loops))
                {
                    tweens.Remove(t);
                    Finish(t);
                    continue;
                }
                if (t.apply == null) t.apply = t.begin();
                int loop = (int)(time / t.duration);
                float p = time / t.duration - loop;
                t.apply(Eased(t.ease, t.loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - p : p));
            }
        }

        static void Finish(Tween t)
        {
            if (t.apply == null) t.apply = t.begin();
            t.apply(t.loopType == LoopType.Yoyo && t.loops % 2 == 0 ? 0 : 1);
            if (t.onComplete != null) t.onComplete();
        }

        static float Eased(Ease ease, float p)
        {
            // Only OutSine is curved here. Linear, which an unset ease gets in this stub, and
            // Flash both run straight. DOTween itself defaults to OutQuad and gives Flash its own
            // curve.
            return ease == Ease.OutSine ? (float)Math.Sin(p * Math.PI / 2) : p;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class TweenExtensions
    {
        /// <summary>
        /// Pause and Play return nothing in this stub. In DOTween both return the tween, so calls
        /// can be chained.
        /// </summary>
        public static void Pause<T>(this T t) where T : Tween { t.paused = true; }
        public static void Play<T>(this T t) where T : Tween { t.paused = false; }
    }

    public static class ShortcutExtensions
    {
        static float Lerp(float from, float to, float p, bool snapping = false)
        {
            float value = from + (to - from) * p;
            return snapping ? (float)Math.Round(value) : value;
        }

        static Vector3 Lerp(Vector3 from, Vector3 to, float p) { return from + (to - from) * p; }

        /// <summary>Shortest way from one angle to another, in degrees.</summary>
        static Vector3 Turn(Vector3 from, Vector3 to)
        {
            Func<float, float, float> delta = (a, b) => { float d = (b - a) % 360; return d > 180 ? d - 360 : d < -180 ? d + 360 : d; };
            return from + new Vector3(delta(from.x, to.x), delta(from.y, to.y), delta(from.z, to.z));
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.To(target, duration, () =>
            {
                float start = target.localPosition.y;
                return p => { Vector3 v = target.localPosition; v.y = Lerp(start, endValue, p, snapping); target.localPosition = v; };
            });
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.To(target, duration, () =>
            {
                float start = target.localPosition.x;
                return p => { Vector3 v = target.localPosition; v.x = Lerp(start, endValue, p, snapping); target.localPosition = v; };
            });
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(target, duration, () => { Vector3 start = target.localPosition; return p => target.localPosition = Lerp(start, endValue, p); });
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(target, duration, () => { Vector3 start = target.position; return p => target.position = Lerp(start, endValue, p); });
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(target, duration, () =>
            {
                Vector3 start = target.eulerAngles, end = Turn(start, endValue);
                return p => target.eulerAngles = Lerp(start, end, p);
            });
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(target, duration, () =>
            {
                Vector3 start = target.localEulerAngles, end = Turn(start, endValue);
                return p => target.localEulerAngles = Lerp(start, end, p);
            });
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return DOTween.To(target, duration, () => { float start = target.alpha; return p => target.alpha = Lerp(start, endValue, p); });
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return DOTween.To(target, duration, () =>
            {
                float start = target.color.a;
                return p => target.color = new Color(target.color.r, target.color.g, target.color.b, Lerp(start, endValue, p));
            });
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return DOTween.To(target, duration, () =>
            {
                float start = target.color.a;
                return p => target.color = new Color(target.color.r, target.color.g, target.color.b, Lerp(start, endValue, p));
            });
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return DOTween.To(target, duration, () => { Color start = target.color; return p => target.color = Color.Lerp(start, endValue, p); });
        }

        /// <summary>Drops the target's tweens, completing them first when asked.</summary>
        public static int DOKill(this Component target, bool complete = false) { return DOTween.Kill(target, complete); }
    }
}
