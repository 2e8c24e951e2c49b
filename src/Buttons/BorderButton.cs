/*
 * Extends the UI Button so that each selection-state change does two things: it tells child
 * components that implement IReactOnButtonDisable whether the button is now usable, then
 * cross-fades two border images to the state's tint colour. The borders share the tint's RGB, but
 * each takes its alpha from a BorderButtonImages component on the same GameObject.
 */
using System.Linq;
using UnityEngine.UI;

namespace Gallenia.SimpleUiKit.Core.Buttons
{
    public class BorderButton : Button
    {
        protected override void DoStateTransition(SelectionState state, bool instant)
        {
            if (gameObject == null)
            {
                return;
            }

            // An instant transition uses a zero duration, so the colours snap instead of fading.
            var interval = instant ? 0 : colors.fadeDuration;

            ChangeColorOfChildrenIfNecessary(state, interval);
            ChangeColorOfOuterAndInnerBorder(state, interval);
        }

        private void ChangeColorOfOuterAndInnerBorder(SelectionState state, float fadeDuration)
        {
            // Any unlisted state falls back to white. The alpha of the chosen colour is replaced
            // below.
            var color = state switch
            {
                SelectionState.Disabled => colors.disabledColor,
                SelectionState.Highlighted => colors.highlightedColor,
                SelectionState.Pressed => colors.pressedColor,
                SelectionState.Selected => colors.selectedColor,
                SelectionState.Normal => colors.normalColor,
                _ => UnityEngine.Color.white
            };

            var borderButtonImages = GetComponent<BorderButtonImages>();
            // Only the alpha differs per border. For example, pressedColor with alphaOuterBorder
            // 0.5 fades the outer border to the pressed RGB at half opacity.
            color.a = state == SelectionState.Disabled ? borderButtonImages.alphaOuterBorderDisabled : borderButtonImages.alphaOuterBorder;
            // With useAlpha set to true, the alpha assigned above is applied; ignoreTimeScale
            // keeps the fade running while time is paused.
            borderButtonImages.outerBorder.CrossFadeColor(color, fadeDuration, true, true);

            color.a = state == SelectionState.Disabled ? borderButtonImages.alphaInnerBorderDisabled : borderButtonImages.alphaInnerBorder;
            borderButtonImages.innerBorder.CrossFadeColor(color, fadeDuration, true, true);
        }

        private void ChangeColorOfChildrenIfNecessary(SelectionState state, float fadeDuration)
        {
            // This search also includes components on the button's own GameObject.
            var reactOnButtonInChildren = GetComponentsInChildren<IReactOnButtonDisable>().ToList();
            // Every state other than Disabled counts as interactable.
            if (state == SelectionState.Disabled)
            {
                reactOnButtonInChildren.ForEach(c => c.SetAsNonInteractable(fadeDuration));
            }
            else
            {
                reactOnButtonInChildren.ForEach(c => c.SetAsInteractable(fadeDuration));
            }
        }
    }
}
