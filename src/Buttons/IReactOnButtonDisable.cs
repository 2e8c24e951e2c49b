/*
 * BorderButton calls one of these on each state change, passing its fade duration, which is zero
 * when the change is instant.
 */
namespace Gallenia.SimpleUiKit.Core.Buttons
{
    public interface IReactOnButtonDisable
    {
        void SetAsNonInteractable(float fadeTime);
        void SetAsInteractable(float fadeTime);
    }
}
