// Tween stand-in (DG.Tweening): the DO... shortcuts that tween a Transform, RectTransform or
// CanvasGroup value from where it is when the tween begins.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        private static Tweener To(UnityEngine.Object target, float duration, Func<Vector3> getter,
            Action<Vector3> setter, Vector3 endValue)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration, () => start = getter(),
                f => setter(Vector3.LerpUnclamped(start, endValue, f)));
        }

        private static Tweener To(UnityEngine.Object target, float duration, Func<float> getter,
            Action<float> setter, float endValue)
        {
            float start = 0f;
            return new Tweener(target, duration, () => start = getter(),
                f => setter(Mathf.LerpUnclamped(start, endValue, f)));
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, duration, () => target.position, v => target.position = v, endValue);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, duration, () => target.localPosition, v => target.localPosition = v, endValue);
        }

        /// <summary>Only y moves; x and z keep whatever they are meanwhile.</summary>
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return To(target, duration, () => target.localPosition.y, y =>
            {
                Vector3 p = target.localPosition;
                target.localPosition = new Vector3(p.x, y, p.z);
            }, endValue);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, duration, () => target.localScale, v => target.localScale = v, endValue);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            Quaternion start = Quaternion.identity;
            // The mode argument is ignored: the rotation is always the start rotation times Euler
            // of endValue scaled by progress, the local-axis add that DOTween performs for
            // RotateMode.LocalAxisAdd, the only mode this stub defines.
            return new Tweener(target, duration, () => start = target.localRotation,
                f => target.localRotation = start * Quaternion.Euler(endValue * f));
        }

        /// <summary>Only the anchored y moves. Snapping rounds the value to whole units.</summary>
        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping)
        {
            return To(target, duration, () => target.anchoredPosition.y, y =>
            {
                Vector2 p = target.anchoredPosition;
                target.anchoredPosition = new Vector2(p.x, snapping ? Mathf.Round(y) : y);
            }, endValue);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return To(target, duration, () => target.alpha, a => target.alpha = a, endValue);
        }
    }
}
