// A small working replacement for DOTween (DG.Tweening), written for this project's callers: the tween list and its runner.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {
    public static class DOTween {
        static readonly List<Tweener> tweens = new List<Tweener>();
        static DOTweenRunner runner;

        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration) {
            return add(null, getter, setter, endValue, duration);
        }

        // Stops the tweens of target without their OnComplete.
        public static void Kill(object target) {
            foreach (Tweener tween in tweens)
                if (ReferenceEquals(tween.target, target))
                    tween.alive = false;
        }

        // A tween of one float, read by getter when the tween begins and written by setter.
        internal static Tweener add(object target, Func<float> getter, Action<float> setter, float endValue, float duration) {
            return add(target, duration, () => {
                float from = getter();
                return t => setter(Tweener.lerp(from, endValue, t));
            });
        }

        internal static Tweener add(object target, float duration, Func<Action<float>> setup) {
            // The host can reset the world, destroying the runner: start again without the old tweens.
            if (runner == null) {
                tweens.Clear();
                GameObject go = new GameObject("[DOTween]");
                go.hideFlags = HideFlags.HideInHierarchy;
                runner = go.AddComponent<DOTweenRunner>();
            }
            Tweener tween = new Tweener(target, duration, setup);
            tweens.Add(tween);
            return tween;
        }

        // Each frame: advances every live tween made before this frame (tweens made now wait for the next one).
        internal static void update() {
            foreach (Tweener tween in tweens.ToArray()) {
                if (tween.alive && tween.createdFrame < Time.frameCount)
                    tween.step(Time.deltaTime);
            }
            tweens.RemoveAll(tween => !tween.alive);
        }
    }

    class DOTweenRunner : MonoBehaviour {
        void Update() {
            DOTween.update();
        }
    }
}
