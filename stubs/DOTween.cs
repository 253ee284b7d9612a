// Stand-in for the DOTween tween library (DG.Tweening), which no package registry serves: only the
// members that the game scripts call. A tween moves one axis linearly from the value it finds when
// it starts; tweens advance every frame by Time.deltaTime, so they halt while Time.timeScale is 0.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear }

    // A bare tween waits out its duration (a sequence's interval).
    public class Tween
    {
        internal float duration;
        internal float elapsed;
        internal bool killed;
        internal Action complete;
        internal Action update;

        public Tween SetEase(Ease ease) => this;

        public Tween OnComplete(Action action) { complete = action; return this; }
        public Tween OnUpdate(Action action) { update = action; return this; }

        // Stops the tween without calling OnComplete.
        public void Kill() => killed = true;

        // Advances by dt; true once the whole duration has run.
        internal virtual bool Step(float dt)
        {
            elapsed += dt;
            return elapsed >= duration;
        }
    }

    public class Tweener : Tween
    {
        internal Transform target;
        internal bool isY;
        internal float end;
        float start;
        bool started;

        internal override bool Step(float dt)
        {
            if (target == null)
            {
                Kill();
                return false;
            }
            Vector3 position = target.position;
            if (!started) start = isY ? position.y : position.x;
            started = true;
            bool done = base.Step(dt);
            float value = done ? end : start + (end - start) * elapsed / duration;
            if (isY) position.y = value;
            else position.x = value;
            target.position = position;
            return done;
        }
    }

    // Plays its steps one after another, calling OnUpdate every frame.
    public class Sequence : Tween
    {
        readonly List<Tween> steps = new List<Tween>();
        int index;

        public Sequence Append(Tween tween)
        {
            DOTween.tweens.Remove(tween);
            steps.Add(tween);
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            steps.Add(new Tween { duration = interval });
            return this;
        }

        internal override bool Step(float dt)
        {
            if (index < steps.Count && steps[index].Step(dt)) steps[index++].complete?.Invoke();
            update?.Invoke();
            return index >= steps.Count;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        static TweenRunner runner;

        public static Sequence Sequence() => Play(new Sequence());

        // Makes the runner on first use, and again after the scene was cleared.
        internal static T Play<T>(T tween) where T : Tween
        {
            if (runner == null)
            {
                tweens.Clear();
                runner = new GameObject("[DOTween]").AddComponent<TweenRunner>();
            }
            tweens.Add(tween);
            return tween;
        }
    }

    public class TweenRunner : MonoBehaviour
    {
        private void Update()
        {
            foreach (Tween tween in DOTween.tweens.ToArray())
            {
                bool done = !tween.killed && tween.Step(Time.deltaTime);
                if (done || tween.killed) DOTween.tweens.Remove(tween);
                if (done && !tween.killed) tween.complete?.Invoke();
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMoveX(this Transform target, float endValue, float duration) => Move(target, false, endValue, duration);
        public static Tweener DOMoveY(this Transform target, float endValue, float duration) => Move(target, true, endValue, duration);

        static Tweener Move(Transform target, bool isY, float endValue, float duration)
        {
            return DOTween.Play(new Tweener { target = target, isY = isY, end = endValue, duration = duration });
        }
    }
}
