/*
 * A tab dialog category supplying its items, a name key and a sprite.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Gallenia.SimpleUiKit.Core.Tab_Dialog
{
    public interface ITabDialogCategory
    {
        IEnumerable<ITabDialogItem> GetTabDialogItems();
        string GetNameKey();
        Sprite GetSprite();
    }
}
