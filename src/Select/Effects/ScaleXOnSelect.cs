/*
 * Select effect that tweens a RectTransform's X scale from its current value to targetXScale on
 * select, and to 0 on deselect. Tweens take 0.1 s with ease-out; the immediate variants set the
 * scale directly. Each call stops any running tween first.
 */
namespace Gallenia.SimpleUiKit.Core.Select.Effects
{
    using Gallenia.SimpleCoroutines;
    using UnityEngine;

    public class ScaleXOnSelect : MonoBehaviour, ISelectEffect
    {
        [SerializeField]
        private RectTransform target;

        [SerializeField]
        private float targetXScale = 1f;

        public void Select()
        {
            StopAllCoroutines();
            StartCoroutine(Coroutines.AsynchronousLerpValue(SetXScale, target.localScale.x, targetXScale, 0.1f, MappingFunctionType.EASE_OUT));
        }

        public void SelectImmediate()
        {
            StopAllCoroutines();
            SetXScale(targetXScale);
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

            StartCoroutine(Coroutines.AsynchronousLerpValue(SetXScale, target.localScale.x, 0f, 0.1f, MappingFunctionType.EASE_OUT));
        }

        public void DeselectImmediate()
        {
            StopAllCoroutines();
            SetXScale(0f);
        }

        private void SetXScale(float xScale)
        {
            // Y and Z are forced to 1 on every write.
            target.localScale = new Vector3(xScale, 1, 1);
        }
    }
}
