/*
 * An entry within a tab dialog category, with a name key, a sprite and a locked flag.
 */
using UnityEngine;

namespace Gallenia.SimpleUiKit.Core.Tab_Dialog
{
    public interface ITabDialogItem
    {
        string GetNameKey();
        Sprite GetSprite();
        bool IsLocked();
    }
}
