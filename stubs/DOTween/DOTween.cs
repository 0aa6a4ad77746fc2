// Stand-in for the DOTween tweening library, written for this project so the game scripts build and
// run without Unity. Only the members the game uses exist. This file: enums, callbacks, the global
// tween list and the "[DOTween]" driver object that advances it every frame.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType { Restart, Yoyo, Incremental }

    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo,
        InCirc, OutCirc, InOutCirc, InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack,
        InBounce, OutBounce, InOutBounce
    }

    public static class DOTween
    {
        static readonly List<Tween> active = new List<Tween>();
        static GameObject driver;

        /// <summary>Creates an empty sequence; like every new tween it plays from the next update unless paused.</summary>
        public static Sequence Sequence()
        {
            return new Sequence(); // every tween registers itself when made
        }

        internal static void Register(Tween t)
        {
            if (driver == null)
            {
                // The driver is made on first use and again if it was destroyed; tweens of a destroyed
                // driver die with it, as they would in the engine.
                foreach (Tween old in active) old.KillInternal();
                active.Clear();
                driver = new GameObject("[DOTween]");
                driver.AddComponent<DOTweenComponent>();
                UnityEngine.Object.DontDestroyOnLoad(driver);
            }
            active.Add(t);
        }

        internal static void UpdateAll()
        {
            // Indexed loop: callbacks may create tweens while this runs.
            for (int i = 0; i < active.Count; i++)
            {
                Tween t = active[i];
                if (!t.killed && !t.nested)
                    t.Advance(t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime);
            }
            active.RemoveAll(t => t.killed || t.nested);
        }
    }

    /// <summary>The MonoBehaviour on "[DOTween]" that advances all live tweens once per frame.</summary>
    public class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            DOTween.UpdateAll();
        }
    }

    internal static class Easing
    {
        const float C1 = 1.70158f, C3 = C1 + 1f;

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
                case Ease.OutSine: return Mathf.Sin(t * Mathf.PI / 2f);
                case Ease.InOutSine: return -(Mathf.Cos(Mathf.PI * t) - 1f) / 2f;
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: { float u = t - 1f; return u * u * u + 1f; }
                case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - 4f * (1f - t) * (1f - t) * (1f - t);
                case Ease.InBack: return C3 * t * t * t - C1 * t * t;
                case Ease.OutBack: { float u = t - 1f; return 1f + C3 * u * u * u + C1 * u * u; }
                case Ease.InOutBack: return t < 0.5f ? Evaluate(Ease.InBack, t * 2f) / 2f : 0.5f + Evaluate(Ease.OutBack, t * 2f - 1f) / 2f;
                case Ease.OutBounce: return Bounce(t);
                case Ease.InBounce: return 1f - Bounce(1f - t);
                default: return t * (2f - t); // OutQuad, DOTween's default ease, also stands in for the rest
            }
        }

        static float Bounce(float t)
        {
            const float n = 7.5625f, d = 2.75f;
            if (t < 1f / d) return n * t * t;
            if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
            if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
            t -= 2.625f / d;
            return n * t * t + 0.984375f;
        }
    }
}
