/*
 * Select effect that fades a CanvasGroup from its current alpha to 1 on select and to 0 on
 * deselect, over 0.1 s with ease-out. The immediate variants set the alpha directly. Each call
 * stops any running fade first, so two fades never overlap.
 */
namespace Gallenia.SimpleUiKit.Core.Select.Effects
{
    using Gallenia.SimpleCoroutines;
    using UnityEngine;
    using UnityEngine.UI;

    public class FadeAlphaOnSelect : MonoBehaviour, ISelectEffect
    {
        [SerializeField]
        private CanvasGroup target;

        public void Select()
        {
            StopAllCoroutines();
            StartCoroutine(Coroutines.AsynchronousLerpValue(SetAlpha, target.alpha, 1f, 0.1f, MappingFunctionType.EASE_OUT));
        }

        public void SelectImmediate()
        {
            StopAllCoroutines();
            SetAlpha(1f);
        }

        public void Deselect()
        {
            StopAllCoroutines();
            // Unity cannot start a coroutine on an inactive object, so in that case the fade is
            // skipped and the alpha stays where it is.
            if (!gameObject || !gameObject.activeSelf)
            {
                return;
            }

            StartCoroutine(Coroutines.AsynchronousLerpValue(SetAlpha, target.alpha, 0f, 0.1f, MappingFunctionType.EASE_OUT));
        }

        public void DeselectImmediate()
        {
            StopAllCoroutines();
            SetAlpha(0f);
        }

        private void SetAlpha(float alpha)
        {
            target.alpha = alpha;
        }
    }
}
