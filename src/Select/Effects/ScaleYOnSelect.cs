/*
 * Select effect that tweens a RectTransform's Y scale from its current value to targetYScale on
 * select, and to 0 on deselect. Tweens take 0.1 s with ease-out; the immediate variants set the
 * scale directly. Each call stops any running tween first.
 */
namespace Gallenia.SimpleUiKit.Core.Select.Effects
{
    using Gallenia.SimpleCoroutines;
    using UnityEngine;

    public class ScaleYOnSelect : MonoBehaviour, ISelectEffect
    {
        [SerializeField]
        private RectTransform target;

        [SerializeField]
        private float targetYScale = 1f;

        public void Select()
        {
            StopAllCoroutines();
            StartCoroutine(Coroutines.AsynchronousLerpValue(SetYScale, target.localScale.y, targetYScale, 0.1f, MappingFunctionType.EASE_OUT));
        }

        public void SelectImmediate()
        {
            StopAllCoroutines();
            SetYScale(targetYScale);
        }

        public void Deselect()
        {
            StopAllCoroutines();
            // No coroutine can start on an inactive object, so the shrink is skipped and the scale
            // is left as is.
            if (!gameObject || !gameObject.activeSelf)
            {
                return;
            }

            StartCoroutine(Coroutines.AsynchronousLerpValue(SetYScale, target.localScale.y, 0f, 0.1f, MappingFunctionType.EASE_OUT));
        }

        public void DeselectImmediate()
        {
            StopAllCoroutines();
            SetYScale(0f);
        }

        private void SetYScale(float scale)
        {
            // X and Z are forced to 1 on every write.
            target.localScale = new Vector3(1, scale, 1);
        }
    }
}
