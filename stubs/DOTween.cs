// Replacement for the DOTween library: linear tweens of a Transform's x position or y scale and
// of a 2D Toolkit sprite's y scale, driven each frame by a hidden behaviour kept across scenes.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear }

    public delegate void TweenCallback();

    public class Tweener
    {
        internal UnityEngine.Object target;
        internal Action<float> setter;
        internal float from, to, duration, elapsed;
        internal int loops = 1, loopsDone;
        internal bool unscaled, killed;
        internal TweenCallback onComplete;

        internal Tweener(UnityEngine.Object target, float from, float to, float duration, Action<float> setter)
        {
            this.target = target;
            this.from = from;
            this.to = to;
            this.duration = duration;
            this.setter = setter;
            TweenRunner.Add(this);
        }

        /// <summary>Moves the tween on; each loop restarts from the start value.</summary>
        internal void Advance(float dt)
        {
            if (target == null) killed = true;
            if (killed) return;
            elapsed += dt;
            while (elapsed >= duration && (loops < 0 || loopsDone + 1 < loops))
            {
                elapsed -= duration;
                loopsDone++;
            }
            if (elapsed < duration)
            {
                setter(from + (to - from) * elapsed / duration);
                return;
            }
            setter(to);
            killed = true;
            onComplete?.Invoke();
        }
    }

    /// <summary>The hidden behaviour that drives every tween.</summary>
    class TweenRunner : MonoBehaviour
    {
        static TweenRunner runner;
        readonly List<Tweener> tweens = new List<Tweener>();

        internal static void Add(Tweener tween)
        {
            if (runner == null)
            {
                var go = new GameObject("[Tweens]");
                runner = go.AddComponent<TweenRunner>();
                DontDestroyOnLoad(go);
            }
            runner.tweens.Add(tween);
        }

        void Update()
        {
            foreach (var t in tweens.ToList()) t.Advance(t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime);
            tweens.RemoveAll(t => t.killed);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static Tweener SetEase(this Tweener t, Ease ease) => t;

        public static Tweener OnComplete(this Tweener t, TweenCallback action)
        {
            t.onComplete = action;
            return t;
        }

        /// <summary>-1 loops for ever.</summary>
        public static Tweener SetLoops(this Tweener t, int loops)
        {
            t.loops = loops;
            return t;
        }

        /// <summary>true: runs on unscaled time, so it goes on while timeScale is 0.</summary>
        public static Tweener SetUpdate(this Tweener t, bool isIndependentUpdate)
        {
            t.unscaled = isIndependentUpdate;
            return t;
        }

        /// <summary>A null tween is fine.</summary>
        public static void Kill(this Tweener t)
        {
            if (t != null) t.killed = true;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMoveX(this Transform target, float endValue, float duration) =>
            new Tweener(target, target.position.x, endValue, duration, x => target.position = new Vector3(x, target.position.y, target.position.z));

        public static Tweener DOScaleY(this Transform target, float endValue, float duration) =>
            new Tweener(target, target.localScale.y, endValue, duration, y => target.localScale = new Vector3(target.localScale.x, y, target.localScale.z));
    }

    public static class ShortcutExtensionsTk2d
    {
        public static Tweener DOScaleY(this tk2dSprite target, float endValue, float duration) =>
            new Tweener(target, target.scale.y, endValue, duration, y => target.scale = new Vector3(target.scale.x, y, target.scale.z));
    }
}
