// Stand-in for the DOTween tweening library, written for this project so the game scripts build and
// run without Unity. This file: the Tween timeline (delay, loops, direction, completion), Tweener
// (one animated value) and Sequence (tweens placed on a shared timeline).
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        /// <summary>Multiplies the time this tween advances by each frame.</summary>
        public float timeScale = 1f;

        internal float duration, delay, delayLeft, position; // position: time inside the current loop
        internal int loops = 1, loop;                          // loops: -1 = infinite; loop: current loop index
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease;
        internal bool relative, autoKill = true, unscaled, playing = true, backwards, complete, killed, started, nested;
        internal TweenCallback onComplete;

        internal Tween() { DOTween.Register(this); }

        /// <summary>Captures start values (Tweener) the first time the tween is reached.</summary>
        internal abstract void Startup();
        /// <summary>Shows the tween at a time p inside one loop, 0..duration (no loops, no delay).</summary>
        internal abstract void Goto(float p);
        /// <summary>Makes the next loop continue from the current values (LoopType.Incremental).</summary>
        internal abstract void BeginIncrementalLoop();
        /// <summary>For Restart: undoes incremental loops, so the first captured start values apply again.</summary>
        internal abstract void ResetToFirst();

        /// <summary>Shows the tween at position pos of the current loop.</summary>
        internal void Render(float pos)
        {
            if (!started) { started = true; Startup(); }
            Goto(pos);
        }

        /// <summary>Used by a sequence for its child: local is the time since the child's slot began.</summary>
        internal void RenderNested(float local) => Render(Mathf.Clamp(local - delay, 0f, duration));

        internal void Advance(float dt)
        {
            if (!playing || killed) return;
            dt *= timeScale;
            if (backwards)
            {
                position -= dt;
                while (position < 0f && loop > 0 && duration > 0f)
                {
                    Render(0f);
                    loop--;
                    position += duration;
                }
                if (position <= 0f && loop == 0)
                {
                    // Back at the start: stays paused there with ElapsedPercentage exactly 0.
                    position = 0f;
                    playing = false;
                }
                if (started) Render(position);
                return;
            }
            if (delayLeft > 0f)
            {
                delayLeft -= dt;
                if (delayLeft > 0f) return;
                dt = -delayLeft;
                delayLeft = 0f;
            }
            position += dt;
            while (position >= duration)
            {
                Render(duration);
                if (killed) return;
                if (loops >= 0 && loop >= loops - 1)
                {
                    position = duration;
                    complete = true;
                    playing = false;
                    onComplete?.Invoke();
                    if (autoKill && complete) this.Kill(); // unless OnComplete restarted it
                    return;
                }
                loop++;
                position -= duration;
                if (loopType == LoopType.Incremental) BeginIncrementalLoop();
                if (duration <= 0f) break;
            }
            Render(position);
        }

        internal virtual void KillInternal() { killed = true; playing = false; }
    }

    /// <summary>A tween that animates one value of one target.</summary>
    public abstract class Tweener : Tween
    {
        internal Tweener(float duration) { this.duration = duration; ease = Ease.OutQuad; }
    }

    /// <summary>Tweens placed on one timeline with Append and Join, controlled as a whole.</summary>
    public sealed class Sequence : Tween
    {
        struct Item { public Tween tween; public float start; }
        readonly List<Item> items = new List<Item>();
        internal float lastStart; // start of the last added tween, where Join places the next one
        float shown;              // the last time passed to Goto

        internal Sequence() { ease = Ease.Linear; }

        internal void Add(Tween t, float start)
        {
            if (t == null) return;
            t.nested = true;
            t.playing = false;
            items.Add(new Item { tween = t, start = start });
            lastStart = start;
            duration = Mathf.Max(duration, start + t.delay + t.duration);
        }

        internal override void Startup() { }

        internal override void Goto(float p)
        {
            if (ease != Ease.Linear && duration > 0f) p = duration * Easing.Evaluate(ease, p / duration);
            float prev = shown;
            shown = p;
            if (p >= prev)
            {
                // Forward: every child whose slot overlaps [prev, p], in order, so later ones win.
                for (int i = 0; i < items.Count; i++)
                {
                    Item it = items[i];
                    if (!it.tween.killed && it.start <= p && it.start + it.tween.delay + it.tween.duration >= prev)
                        it.tween.RenderNested(p - it.start);
                }
            }
            else
            {
                // Backward: in reverse order, so the earliest child's start values are the ones left.
                for (int i = items.Count - 1; i >= 0; i--)
                {
                    Item it = items[i];
                    if (it.tween.started && !it.tween.killed && it.start <= prev && it.start + it.tween.delay + it.tween.duration >= p)
                        it.tween.RenderNested(p - it.start);
                }
            }
        }

        internal override void BeginIncrementalLoop()
        {
            // Children capture their start values again when reached, so each loop continues from
            // where the last one ended; non-relative children keep their first change.
            foreach (Item it in items) { it.tween.started = false; it.tween.BeginIncrementalLoop(); }
            shown = 0f;
        }

        internal override void ResetToFirst()
        {
            foreach (Item it in items) it.tween.ResetToFirst();
            shown = duration; // so the next Goto(0) resets every child that has started
        }

        internal override void KillInternal() { base.KillInternal(); foreach (Item it in items) it.tween.KillInternal(); }
    }
}

namespace DG.Tweening.Core
{
    /// <summary>A Tweener for a value of type T, read and written through delegates.</summary>
    public sealed class TweenerCore<T> : Tweener
    {
        readonly UnityEngine.Object target;
        readonly System.Func<T> getter;
        readonly System.Action<T> setter;
        readonly System.Func<T, T, T> difference;      // (end, start) => change
        readonly System.Func<T, T, float, T> addScaled; // (start, change, k) => start + change * k
        readonly T endValue;
        T start, firstStart, change;
        bool captured;

        internal TweenerCore(UnityEngine.Object target, System.Func<T> getter, System.Action<T> setter, T endValue, float duration,
            System.Func<T, T, T> difference, System.Func<T, T, float, T> addScaled) : base(duration)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.difference = difference;
            this.addScaled = addScaled;
        }

        internal override void Startup()
        {
            if (target == null) return;
            start = getter();
            if (captured) return; // an incremental loop: new start, same change
            captured = true;
            firstStart = start;
            change = relative ? endValue : difference(endValue, start);
        }

        internal override void Goto(float p)
        {
            if (target == null) { KillInternal(); return; } // the target was destroyed
            if (!captured) return;
            float t = duration > 0f ? Mathf.Clamp01(p / duration) : 1f;
            setter(addScaled(start, change, Easing.Evaluate(ease, t)));
        }

        internal override void BeginIncrementalLoop() { if (!nested) Startup(); }

        internal override void ResetToFirst() { if (captured) { start = firstStart; started = true; } }
    }
}

namespace DG.Tweening.Plugins.Options
{
    /// <summary>Placeholder for DOTween's per-plugin option types; nothing here reads it.</summary>
    public struct VectorOptions { }
}
