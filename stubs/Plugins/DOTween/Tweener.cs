// Stand-in for DOTween's tweens (the calls the game's code makes): nothing is drawn, so a tween
// sets its end value at once; the settings chained to it change nothing then.
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        OutBounce = 24,
        InBack = 26
    }

    public delegate void TweenCallback();

    public class Tweener
    {
        /// <summary>The tween has ended already, so the callback runs at once.</summary>
        public Tweener OnComplete(TweenCallback action)
        {
            if (action != null)
            {
                action();
            }
            return this;
        }

        public Tweener SetUpdate(bool isIndependentUpdate)
        {
            return this;
        }

        public Tweener SetEase(Ease ease)
        {
            return this;
        }

        public Tweener SetDelay(float delay)
        {
            return this;
        }

        /// <summary>The tween has started already, so the callback runs at once.</summary>
        public Tweener OnStart(TweenCallback action)
        {
            if (action != null)
            {
                action();
            }
            return this;
        }

        /// <summary>The tween has played already, so the callback runs at once.</summary>
        public Tweener OnPlay(TweenCallback action)
        {
            if (action != null)
            {
                action();
            }
            return this;
        }

        /// <summary>A tween has ended as soon as it is made.</summary>
        public bool IsPlaying()
        {
            return false;
        }

        public void Restart()
        {
        }

        public void Kill()
        {
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            target.anchoredPosition = endValue;
            return new Tweener();
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return 0;
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            target.localScale = new Vector3(endValue, endValue, endValue);
            return new Tweener();
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            target.position = endValue;
            return new Tweener();
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            target.localScale = new Vector3(endValue, target.localScale.y, target.localScale.z);
            return new Tweener();
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            target.localScale = new Vector3(target.localScale.x, endValue, target.localScale.z);
            return new Tweener();
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            target.alpha = endValue;
            return new Tweener();
        }
    }
}
