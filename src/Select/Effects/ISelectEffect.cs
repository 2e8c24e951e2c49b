/*
 * Selection effects, each offered as an animated variant and an immediate variant.
 */
namespace Gallenia.SimpleUiKit.Core.Select.Effects
{
    public interface ISelectEffect
    {
        void Select();
        void SelectImmediate();

        void Deselect();
        void DeselectImmediate();
    }
}
