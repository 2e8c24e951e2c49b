/*
 * Single-select list of menu buttons that selects the first entry at start, and again after
 * removed buttons are re-collected.
 */
using Gallenia.SimpleUiKit.Core.Select;

namespace Gallenia.SimpleUiKit.Core.Menu._scripts._main_menu
{
    public class MenuButtons : SingleSelect
    {
        protected override void Start()
        {
            base.Start();
            SelectImmediate(0);
        }

        public void AfterRemovingOneOrMoreMenuButtons()
        {
            SearchForNewSelectables();

            SelectImmediate(0);
        }
    }
}
