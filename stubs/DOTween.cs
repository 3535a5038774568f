// Stand-in for the DOTween tweening library (namespace DG.Tweening): only what the game calls.
// No time animation: a tween made by DOAnchorPos puts its RectTransform at the end value at once;
// RestartAll plays every tween again from its start to its end (so it ends at the end value) and
// SmoothRewindAll puts every tween back at its start value.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Unset, Linear, InQuad, OutQuad, InOutQuad, OutBack }

    public class Tweener
    {
        public RectTransform target;
        public Vector2 startValue;
        public Vector2 endValue;
        public float duration;
        public float delay;
        public Ease ease = Ease.OutQuad;

        public Tweener SetDelay(float delay)
        {
            this.delay = delay;
            return this;
        }

        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        public void Rewind()
        {
            if (target) target.anchoredPosition = startValue;
        }

        public void Complete()
        {
            if (target) target.anchoredPosition = endValue;
        }
    }

    public static class DOTween
    {
        public static List<Tweener> tweens = new List<Tweener>();

        // Returns the number of tweens rewound, as DOTween does.
        public static int SmoothRewindAll()
        {
            Prune();
            foreach (Tweener t in tweens) t.Rewind();
            return tweens.Count;
        }

        // Returns the number of tweens restarted, as DOTween does.
        public static int RestartAll(bool includeDelay = true)
        {
            Prune();
            foreach (Tweener t in tweens)
            {
                t.Rewind();
                t.Complete();
            }
            return tweens.Count;
        }

        // Tweens whose RectTransform was destroyed are dropped.
        static void Prune()
        {
            tweens.RemoveAll(t => !t.target);
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            if (snapping) endValue = new Vector2(Mathf.Round(endValue.x), Mathf.Round(endValue.y));
            Tweener t = new Tweener();
            t.target = target;
            t.startValue = target.anchoredPosition;
            t.endValue = endValue;
            t.duration = duration;
            DOTween.tweens.Add(t);
            t.Complete();
            return t;
        }
    }
}
