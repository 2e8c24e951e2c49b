/*
 * Displays the category passed to Apply and moves within it up, down, left or right. The left and
 * right moves also have hold variants, and each move only happens where possible.
 */
namespace Gallenia.SimpleUiKit.Core.Tab_Dialog
{
    public interface ITabDialogCategoryViewer
    {
        void Apply(ITabDialogCategory tabDialogCategory);
        void SwitchToUpperIfPossible();
        void SwitchToLowerIfPossible();
        void SwitchToRightIfPossible();
        void SwitchToLeftIfPossible();
        void HoldRightIfPossible();
        void HoldLeftIfPossible();
    }
}
