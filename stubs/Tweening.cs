// Stand-in for the DOTween library (DG.Tweening): only the tween that the scripts in src/ start.
using System;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// Moves x to endValue over duration seconds of game time, frame by frame.
        /// </summary>
        public static void DOMoveX(this UnityEngine.Transform target, float endValue, float duration)
        {
            float start = target.position.x, elapsed = 0;
            UnityEngine.Engine.tweens.Add(() =>
            {
                if (target == null) return false;
                elapsed += UnityEngine.Time.deltaTime;
                float done = Math.Min(elapsed / duration, 1f);
                target.position.x = start + (endValue - start) * done;
                return done < 1f;
            });
        }
    }
}
