// A small working replacement for DOTween (DG.Tweening), written for this project's callers: the tween itself.
using System;
using UnityEngine;

namespace DG.Tweening {
    public delegate void TweenCallback();

    /// <summary>
    /// Only Fast exists in this stub, and DORotate ignores its mode; DOTween's RotateMode also has
    /// FastBeyond360, WorldAxisAdd and LocalAxisAdd.
    /// </summary>
    public enum RotateMode { Fast }

    // The eases the callers use, each with its standard Penner curve (see Tweener.evaluate).
    public enum Ease { Linear, InOutSine, InQuad, OutQuad, InOutQuad, InOutCubic, OutExpo, OutBack, OutElastic, OutBounce }

    // One tween: waits for its delay, then asks setup for its per-frame apply function
    // (which captures the target's value at that moment) and feeds it the eased progress 0..1.
    public class Tweener {
        internal readonly object target;
        internal bool alive = true;
        internal readonly int createdFrame;
        readonly float duration;
        readonly Func<Action<float>> setup;
        Action<float> apply;
        Ease ease = Ease.OutQuad;
        float delay;
        double time;
        TweenCallback onComplete;

        internal Tweener(object target, float duration, Func<Action<float>> setup) {
            this.target = target;
            this.duration = duration;
            this.setup = setup;
            createdFrame = Time.frameCount;
        }

        public Tweener SetEase(Ease ease) {
            this.ease = ease;
            return this;
        }

        public Tweener SetDelay(float delay) {
            this.delay = delay;
            return this;
        }

        public Tweener OnComplete(TweenCallback action) {
            onComplete = action;
            return this;
        }

        public bool IsPlaying() {
            return alive;
        }

        // Time played so far, without the delay.
        public float Elapsed(bool includeLoops = true) {
            return (float)Math.Max(0, Math.Min(time - delay, duration));
        }

        // A target destroyed (Unity's null) ends the tween quietly.
        internal void step(float deltaTime) {
            UnityEngine.Object unityTarget = target as UnityEngine.Object;
            if ((object)unityTarget != null && unityTarget == null) {
                alive = false;
                return;
            }
            time += deltaTime;
            if (time < delay)
                return;
            if (apply == null)
                apply = setup();
            float played = (float)(time - delay);
            if (played >= duration) {
                complete();
                return;
            }
            apply(evaluate(ease, played / duration));
        }

        // Lands exactly on the end value, ends, then calls OnComplete once.
        void complete() {
            if (apply == null)
                apply = setup();
            alive = false;
            apply(1f);
            if (onComplete != null)
                onComplete();
        }

        internal static float lerp(float from, float to, float t) {
            return t == 1f ? to : from + (to - from) * t;
        }

        internal static Vector3 lerp(Vector3 from, Vector3 to, float t) {
            return t == 1f ? to : from + (to - from) * t;
        }

        static float evaluate(Ease ease, float t) {
            switch (ease) {
                case Ease.Linear: return t;
                case Ease.InOutSine: return -(Mathf.Cos(Mathf.PI * t) - 1f) / 2f;
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return 1f - (1f - t) * (1f - t);
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - Mathf.Pow(-2f * t + 2f, 2f) / 2f;
                case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - Mathf.Pow(-2f * t + 2f, 3f) / 2f;
                case Ease.OutExpo: return 1f - Mathf.Pow(2f, -10f * t);
                case Ease.OutBack: {
                    const float s = 1.70158f;
                    float u = t - 1f;
                    return 1f + (s + 1f) * u * u * u + s * u * u;
                }
                case Ease.OutElastic:
                    if (t == 0f)
                        return 0f;
                    return Mathf.Pow(2f, -10f * t) * Mathf.Sin((t * 10f - 0.75f) * (2f * Mathf.PI / 3f)) + 1f;
                case Ease.OutBounce:
                    if (t < 1f / 2.75f)
                        return 7.5625f * t * t;
                    if (t < 2f / 2.75f) {
                        t -= 1.5f / 2.75f;
                        return 7.5625f * t * t + 0.75f;
                    }
                    if (t < 2.5f / 2.75f) {
                        t -= 2.25f / 2.75f;
                        return 7.5625f * t * t + 0.9375f;
                    }
                    t -= 2.625f / 2.75f;
                    return 7.5625f * t * t + 0.984375f;
            }
            return t;
        }
    }
}
