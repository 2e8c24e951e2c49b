/*
 * A page element that updates itself from the category passed to Apply.
 */
namespace Gallenia.SimpleUiKit.Core.Tab_Dialog
{
    public interface ITabDialogPageElement
    {
        void Apply(ITabDialogCategory tabDialogCategory);
    }
}
