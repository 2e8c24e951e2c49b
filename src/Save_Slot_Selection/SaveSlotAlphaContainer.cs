/*
 * Container for the save-slot screen that slides itself, together with an optional controls
 * footer, out to the left or in from the left.
 */
namespace Gallenia.SimpleUiKit.Core.Save_Slot_Selection
{
    using Gallenia.SimpleUiKit.Core.Simple_UI_Element;
    using UnityEngine;

    public class SaveSlotAlphaContainer : SimpleUiElement
    {
        [SerializeField]
        private SimpleUiElement controlsFooter;

        public void Hide()
        {
            // The footer may be left unassigned; it is then skipped.
            if (controlsFooter)
            {
                controlsFooter.FadeOutToLeft();
            }

            FadeOutToLeft();
        }
        public void Show()
        {
            if (controlsFooter)
            {
                controlsFooter.FadeInFromLeft();
            }

            FadeInFromLeft();
        }
    }
}
