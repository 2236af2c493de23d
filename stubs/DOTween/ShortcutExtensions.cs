// Stand-in for DG.Tweening.ShortcutExtensions (DOTween 1.x): the DO* shortcuts the game uses on Transform, SpriteRenderer and Material.
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Every shortcut returns a ValueTweener run by TweenManager, not DOTween's plugin-driven
    /// TweenerCore.
    /// </summary>
    public static class ShortcutExtensions
    {
        /// <summary>
        /// The snapping argument is ignored, so positions are never rounded; DOTween rounds them to
        /// whole values when snapping is true.
        /// </summary>
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 start = Vector3.zero;
            return TweenManager.Add(new ValueTweener(target, duration,
                () => start = target.localPosition,
                e => target.localPosition = start + (endValue - start) * e));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return TweenManager.Add(new ValueTweener(target, duration,
                () => start = target.localScale,
                e => target.localScale = start + (endValue - start) * e));
        }

        // Fast: each angle turns the shorter way (the game only turns about z).
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 start = Vector3.zero;
            Vector3 change = Vector3.zero;
            return TweenManager.Add(new ValueTweener(target, duration,
                () =>
                {
                    start = target.localEulerAngles;
                    change = new Vector3(ShortestAngle(start.x, endValue.x), ShortestAngle(start.y, endValue.y), ShortestAngle(start.z, endValue.z));
                },
                e => target.localEulerAngles = start + change * e));
        }

        // Blendable: adds its change since the last update, so it sums with other tweens on the same transform.
        public static Tweener DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration)
        {
            Vector3 done = Vector3.zero;
            return TweenManager.Add(new ValueTweener(target, duration,
                () => done = Vector3.zero,
                e =>
                {
                    Vector3 now = byValue * e;
                    target.localPosition = target.localPosition + (now - done);
                    done = now;
                }));
        }

        public static Tweener DOBlendableMoveBy(this Transform target, Vector3 byValue, float duration)
        {
            Vector3 done = Vector3.zero;
            return TweenManager.Add(new ValueTweener(target, duration,
                () => done = Vector3.zero,
                e =>
                {
                    Vector3 now = byValue * e;
                    target.position = target.position + (now - done);
                    done = now;
                }));
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            float start = 0f;
            return TweenManager.Add(new ValueTweener(target, duration,
                () => start = target.color.a,
                e =>
                {
                    Color color = target.color;
                    color.a = start + (endValue - start) * e;
                    target.color = color;
                }));
        }

        public static Tweener DOFade(this Material target, float endValue, float duration)
        {
            float start = 0f;
            return TweenManager.Add(new ValueTweener(target, duration,
                () => start = target.color.a,
                e =>
                {
                    Color color = target.color;
                    color.a = start + (endValue - start) * e;
                    target.color = color;
                }));
        }

        // The signed turn in (-180, 180] from one angle to another, in degrees.
        private static float ShortestAngle(float from, float to)
        {
            float delta = (to - from) % 360f;
            if (delta > 180f)
            {
                delta -= 360f;
            }
            else if (delta <= -180f)
            {
                delta += 360f;
            }
            return delta;
        }

        // Kills the target's tweens without completing them unless complete is true.
        public static int DOKill(this Component target, bool complete = false)
        {
            return TweenManager.Kill(target, complete);
        }
    }
}
