// Stand-in for DOTween (DG.Tweening): a tween moves its value each frame over its duration and ends on the end value.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InOutCubic, OutBack }
    public enum LoopType { Restart, Yoyo, Incremental }
    public enum RotateMode { Fast, FastBeyond360 }

    public class Tween
    {
        internal object target;
        internal float duration, delay, elapsed;
        internal int loops = 1, loopsDone;
        internal LoopType loopType;
        internal bool started, killed;
        internal Action onComplete;
        internal Func<float[]> getter;
        internal Action<float[]> setter;
        internal float[] from, to;

        static readonly List<Tween> s_Running = new List<Tween>();
        static bool s_Hooked;

        internal static T Start<T>(T t) where T : Tween
        {
            if (!s_Hooked) { s_Hooked = true; Engine.LateTick += TickAll; }
            s_Running.Add(t);
            return t;
        }

        static void TickAll()
        {
            foreach (var t in s_Running.ToList()) if (!t.killed) t.Tick(Time.deltaTime);
            s_Running.RemoveAll(t => t.killed);
        }

        internal static void KillTarget(object target) { foreach (var t in s_Running) if (t.target == target) t.killed = true; }

        void Tick(float dt)
        {
            if (target is UnityEngine.Object o && !o) { killed = true; return; }
            if (delay > 0) { delay -= dt; if (delay > 0) return; dt = -delay; }
            if (!started) { started = true; from = getter(); }
            elapsed += dt;
            float k = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
            bool back = loopType == LoopType.Yoyo && loopsDone % 2 == 1;
            Apply(back ? 1 - k : k);
            if (k < 1) return;
            loopsDone++;
            if (loops >= 0 && loopsDone >= loops) { killed = true; onComplete?.Invoke(); return; }
            elapsed = 0;
            if (loopType == LoopType.Incremental)
            {
                var d = to.Select((v, i) => v - from[i]).ToArray();
                from = to; to = to.Select((v, i) => v + d[i]).ToArray();
            }
        }

        void Apply(float k) { setter(from.Select((v, i) => v + (to[i] - v) * k).ToArray()); }

        /// <summary>
        /// The complete argument is ignored here, so the tween stops where it is and OnComplete
        /// never runs; DOTween with complete true first jumps to the end value and fires
        /// OnComplete.
        /// </summary>
        public void Kill(bool complete = false) { killed = true; }
        public void Play() { }
    }

    public class Tweener : Tween { }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, Action a) where T : Tween { t.onComplete = a; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType type = LoopType.Restart) where T : Tween { t.loops = loops; t.loopType = type; return t; }
        /// <summary>
        /// This stub ignores the ease, so every tween moves linearly; DOTween applies the ease it
        /// is given and defaults to OutQuad.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
    }

    /// <summary>Lets other stand-ins tween a single value.</summary>
    public static class TweenAccess
    {
        public static Tweener Make(object target, float duration, Func<float> get, Action<float> set, float to)
        {
            return Tween.Start(new Tweener { target = target, duration = duration, getter = () => new[] { get() }, setter = a => set(a[0]), to = new[] { to } });
        }
    }

    public static class ShortcutExtensions
    {
        static Tweener Make(object target, float duration, Func<float[]> get, Action<float[]> set, float[] to)
        {
            return Tween.Start(new Tweener { target = target, duration = duration, getter = get, setter = set, to = to });
        }
        static float[] V(Vector3 v) { return new[] { v.x, v.y, v.z }; }
        static Vector3 V(float[] a) { return new Vector3(a[0], a[1], a[2]); }

        public static Tweener DOScale(this Transform t, Vector3 end, float duration) { return Make(t, duration, () => V(t.localScale), a => t.localScale = V(a), V(end)); }
        public static Tweener DOScale(this Transform t, float end, float duration) { return t.DOScale(Vector3.one * end, duration); }
        public static Tweener DOMove(this Transform t, Vector3 end, float duration) { return Make(t, duration, () => V(t.position), a => t.position = V(a), V(end)); }
        public static Tweener DOLocalMoveX(this Transform t, float end, float duration)
        {
            return Make(t, duration, () => new[] { t.localPosition.x }, a => t.localPosition = new Vector3(a[0], t.localPosition.y, t.localPosition.z), new[] { end });
        }
        public static Tweener DOLocalMoveY(this Transform t, float end, float duration)
        {
            return Make(t, duration, () => new[] { t.localPosition.y }, a => t.localPosition = new Vector3(t.localPosition.x, a[0], t.localPosition.z), new[] { end });
        }
        public static Tweener DORotate(this Transform t, Vector3 end, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Make(t, duration, () => V(t.localEulerAngles), a => t.localEulerAngles = V(a), V(end));
        }
        public static Tweener DOColor(this Graphic g, Color end, float duration)
        {
            return Make(g, duration, () => new[] { g.color.r, g.color.g, g.color.b, g.color.a }, a => g.color = new Color(a[0], a[1], a[2], a[3]), new[] { end.r, end.g, end.b, end.a });
        }
        /// <summary>
        /// Returns 0, where DOTween returns the number of tweens killed. For a component that is
        /// not a Transform, this stub also kills the tweens on its transform, which DOTween's
        /// DOKill does not.
        /// </summary>
        public static int DOKill(this Component c, bool complete = false) { Tween.KillTarget(c); if (!(c is Transform)) Tween.KillTarget(c.transform); return 0; }
    }
}
