// Stand-in for DOTween (the tween plug-in): a CanvasGroup fade that really moves the alpha over
// played time, then calls back once.
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tweener
    {
        readonly CanvasGroup target;
        readonly float endValue;
        readonly float duration;
        float delay;
        float elapsed;
        float startValue = float.NaN;
        TweenCallback onComplete;

        internal Tweener(CanvasGroup target, float endValue, float duration)
        {
            this.target = target;
            this.endValue = endValue;
            this.duration = duration;
            EngineHost.frameHooks.Add(Tick);
        }

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        public Tweener SetDelay(float delay)
        {
            this.delay = delay;
            return this;
        }

        bool Tick(float deltaTime)
        {
            elapsed += deltaTime;
            if (elapsed < delay)
                return true;
            if (float.IsNaN(startValue))
                startValue = target.alpha;
            float progress = duration > 0 ? System.Math.Min(1f, (elapsed - delay) / duration) : 1f;
            // Moves alpha in a straight line; DOTween's default ease is OutQuad, so a real fade
            // runs ahead of this one midway.
            target.alpha = startValue + (endValue - startValue) * progress;
            if (progress < 1f)
                return true;
            if (onComplete != null)
                onComplete();
            return false;
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return new Tweener(target, endValue, duration);
        }
    }
}
