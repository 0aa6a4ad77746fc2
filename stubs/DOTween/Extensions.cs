// Stand-in for the DOTween tweening library, written for this project so the game scripts build and
// run without Unity. This file: the extension methods callers use to build, set up and control tweens.
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>Shortcuts that create a tween on a component.</summary>
    public static class ShortcutExtensions
    {
        static readonly System.Func<Vector3, Vector3, Vector3> V3Diff = (end, start) => end - start;
        static readonly System.Func<Vector3, Vector3, float, Vector3> V3Add = (start, change, k) => start + change * k;

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return new TweenerCore<Vector3>(target, () => target.localPosition, v => target.localPosition = v,
                endValue, duration, V3Diff, V3Add);
        }

        /// <summary>Interpolates euler angles. Fast takes the short way round each axis.</summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            System.Func<Vector3, Vector3, Vector3> diff = V3Diff;
            if (mode == RotateMode.Fast)
                diff = (end, start) => new Vector3(Shortest(end.x - start.x), Shortest(end.y - start.y), Shortest(end.z - start.z));
            return new TweenerCore<Vector3>(target, () => target.localEulerAngles, v => target.localRotation = Quaternion.Euler(v),
                endValue, duration, diff, V3Add);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new TweenerCore<Vector3>(target, () => target.localScale, v => target.localScale = v,
                endValue, duration, V3Diff, V3Add);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return new TweenerCore<float>(target, () => target.alpha, a => target.alpha = a,
                endValue, duration, (end, start) => end - start, (start, change, k) => start + change * k);
        }

        static float Shortest(float degrees)
        {
            degrees %= 360f;
            if (degrees > 180f) degrees -= 360f;
            else if (degrees < -180f) degrees += 360f;
            return degrees;
        }
    }

    /// <summary>Settings, chained before a tween plays.</summary>
    public static class TweenSettingsExtensions
    {
        /// <summary>Adds t at the end of the sequence.</summary>
        public static Sequence Append(this Sequence s, Tween t) { s.Add(t, s.duration); return s; }
        /// <summary>Adds t starting with the previously added tween (at 0 on an empty sequence).</summary>
        public static Sequence Join(this Sequence s, Tween t) { s.Add(t, s.lastStart); return s; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        /// <summary>true: advanced by unscaled time, so it plays while Time.timeScale is 0.</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }
        /// <summary>loops: number of plays, -1 for infinite.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        /// <summary>true: endValue is an offset from the start value.</summary>
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.relative = isRelative; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            if (!t.started) t.delayLeft = delay;
            return t;
        }
    }

    /// <summary>Control and queries; Kill also accepts null.</summary>
    public static class TweenExtensions
    {
        // Play keeps the direction (a paused rewind goes on rewinding); a completed forward play stays complete.
        public static T Play<T>(this T t) where T : Tween { if (t != null && !t.killed && !(t.complete && !t.backwards)) t.playing = true; return t; }
        public static T Pause<T>(this T t) where T : Tween { if (t != null) t.playing = false; return t; }

        /// <summary>Goes back to the start (applying the start values) and plays forward again.</summary>
        public static void Restart(this Tween t)
        {
            if (t == null || t.killed) return;
            t.ResetToFirst();
            t.loop = 0;
            t.position = 0f;
            t.backwards = false;
            t.complete = false;
            if (t.started) t.Render(0f);
            t.delayLeft = t.delay;
            t.playing = true;
        }

        /// <summary>Plays backwards from the current position to the start, at timeScale.</summary>
        public static void SmoothRewind(this Tween t)
        {
            if (t == null || t.killed) return;
            t.backwards = true;
            t.complete = false;
            t.delayLeft = 0f;
            t.playing = true;
        }

        public static bool IsComplete(this Tween t) => t != null && !t.killed && t.complete;

        /// <summary>0 at the start, 1 at the end (of all loops when includeLoops and the loops are finite).</summary>
        public static float ElapsedPercentage(this Tween t, bool includeLoops = true)
        {
            if (t == null) return 0f;
            if (t.duration <= 0f) return t.complete ? 1f : 0f;
            if (!includeLoops || t.loops < 0) return t.position / t.duration;
            return (t.loop * t.duration + t.position) / (t.loops * t.duration);
        }

        /// <summary>Stops and discards the tween.</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.killed) return;
            t.KillInternal();
        }
    }
}
