// Stand-in for the DOTween tweening library (namespace DG.Tweening): only what the game calls.
// No time animation: a tween made by DOAnchorPos puts its RectTransform at the end value at once;
// RestartAll plays every tween again from its start to its end (so it ends at the end value) and
// SmoothRewindAll puts every tween back at its start value.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { }

    public class Tweener
    {
        public RectTransform target;
        public Vector2 startValue;
        public Vector2 endValue;

        public Tweener SetDelay(float delay)
        {
            return this;
        }

        public Tweener SetEase(Ease ease)
        {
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

        public static void SmoothRewindAll()
        {
            Prune();
            foreach (Tweener t in tweens) t.Rewind();
        }

        public static void RestartAll(bool includeDelay = true)
        {
            Prune();
            foreach (Tweener t in tweens)
            {
                t.Rewind();
                t.Complete();
            }
        }

        // Tweens whose RectTransform was destroyed are dropped.
        static void Prune()
        {
            tweens.RemoveAll(t => !t.target);
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            Tweener t = new Tweener();
            t.target = target;
            t.startValue = target.anchoredPosition;
            t.endValue = endValue;
            DOTween.tweens.Add(t);
            t.Complete();
            return t;
        }
    }
}
