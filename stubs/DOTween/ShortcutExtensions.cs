// A small working replacement for DOTween (DG.Tweening), written for this project's callers: the shortcuts on components.
using System;
using UnityEngine;

namespace DG.Tweening {
    public static class ShortcutExtensions {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) {
            return DOTween.add(target, duration, () => {
                Vector3 from = target.position;
                return t => target.position = Tweener.lerp(from, endValue, t);
            });
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration) {
            return DOTween.add(target, () => target.position.x, x => target.position = new Vector3(x, target.position.y, target.position.z), endValue, duration);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration) {
            return DOTween.add(target, () => target.position.y, y => target.position = new Vector3(target.position.x, y, target.position.z), endValue, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration) {
            return target.DOScale(Vector3.one * endValue, duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) {
            return DOTween.add(target, duration, () => {
                Vector3 from = target.localScale;
                return t => target.localScale = Tweener.lerp(from, endValue, t);
            });
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration) {
            return DOTween.add(target, () => target.localScale.y, y => target.localScale = new Vector3(target.localScale.x, y, target.localScale.z), endValue, duration);
        }

        // Fast: each angle turns the short way round to its end value.
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) {
            return DOTween.add(target, duration, () => {
                Vector3 from = target.eulerAngles;
                Vector3 turn = new Vector3(Mathf.DeltaAngle(from.x, endValue.x), Mathf.DeltaAngle(from.y, endValue.y), Mathf.DeltaAngle(from.z, endValue.z));
                return t => target.rotation = Quaternion.Euler(t == 1f ? endValue : from + turn * t);
            });
        }

        // Swings around z (the callers are 2D) through about vibrato shakes a second of up to strength degrees,
        // randomness (0..180) mixing random swings into the alternating ones; fadeOut shrinks them; ends where it began.
        public static Tweener DOShakeRotation(this Transform target, float duration, float strength, int vibrato, float randomness, bool fadeOut) {
            return DOTween.add(target, duration, () => {
                Quaternion from = target.rotation;
                int segments = Math.Max(2, (int)(vibrato * duration));
                float random = Mathf.Clamp01(randomness / 180f);
                float[] angles = new float[segments + 1];
                for (int i = 1; i < segments; i++) {
                    float fade = fadeOut ? 1f - (float)i / segments : 1f;
                    float sign = i % 2 == 0 ? -1f : 1f;
                    angles[i] = strength * fade * (sign * (1f - random) + UnityEngine.Random.Range(-1f, 1f) * random);
                }
                return t => {
                    float at = Mathf.Clamp01(t) * segments;
                    int i = Math.Min((int)at, segments - 1);
                    float angle = Tweener.lerp(angles[i], angles[i + 1], at - i);
                    target.rotation = t == 1f ? from : from * Quaternion.Euler(new Vector3(0f, 0f, angle));
                };
            });
        }

        // Moves to endValue in numJumps hops (at least one), each rising jumpPower above the straight line.
        public static Tweener DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration) {
            // Returns a Tweener here, where DOTween's DOJump returns a Sequence.
            int jumps = Math.Max(1, numJumps);
            return DOTween.add(target, duration, () => {
                Vector3 from = target.position;
                return t => {
                    float hop = t * jumps - (float)Math.Floor(t * jumps);
                    float height = t == 1f ? 0f : jumpPower * 4f * hop * (1f - hop);
                    target.position = Tweener.lerp(from, endValue, t) + new Vector3(0f, height, 0f);
                };
            });
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration) {
            return DOTween.add(target, () => target.color.a, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue, duration);
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration) {
            return DOTween.add(target, duration, () => {
                Color from = target.color;
                return t => target.color = new Color(Tweener.lerp(from.r, endValue.r, t), Tweener.lerp(from.g, endValue.g, t),
                    Tweener.lerp(from.b, endValue.b, t), Tweener.lerp(from.a, endValue.a, t));
            });
        }

        // Stops the tweens whose target is this component (see DOTween.Kill); the callers never ask to complete them.
        public static void DOKill(this Component target, bool complete = false) {
            // complete is ignored in this stub; in DOTween, true first sends the tweens to their
            // end values and runs OnComplete.
            DOTween.Kill(target);
        }
    }
}
