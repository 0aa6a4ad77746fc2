// Stand-in for the DOTween tweening library, written for this project so the game scripts build and
// run without Unity. Only the members the game uses exist. This file: enums, callbacks, the global
// tween list and the "[DOTween]" driver object that advances it every frame.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType { Restart, Incremental }

    public enum RotateMode { Fast }

    public enum Ease
    {
        Unset, Linear, OutQuad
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
        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                default: return t * (2f - t); // OutQuad, DOTween's default ease, also stands in for the rest
            }
        }
    }
}
