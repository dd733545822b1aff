// Stand-in for DOTween (DG.Tweening), a tweening library: DOMove moves a transform to its target
// over the frames that the host runs, linearly, and OnComplete runs when it arrives. Written from
// the scripts' calls; not DOTween's code.
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal TweenCallback onComplete;
    }

    public class Tweener : Tween { }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            var tween = new Tweener();
            Vector3 start = target.position;
            float elapsed = 0f;
            Engine.AddTween(target, dt =>
            {
                elapsed += dt;
                float t = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
                target.position = Vector3.Lerp(start, endValue, t);
                if (t < 1f) return false;
                tween.onComplete?.Invoke();
                return true;
            });
            return tween;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}
