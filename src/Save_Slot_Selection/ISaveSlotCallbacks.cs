/*
 * Callbacks for a save slot view, which is either marked empty or shown as available with its
 * SaveGame.
 */
using Gallenia.SimpleSaveSystem.Core.Save_Game_Data;

namespace Gallenia.SimpleUiKit.Core.Save_Slot_Selection
{
    public interface ISaveSlotCallbacks
    {
        void MarkAsEmpty();
        void MarkAsAvailable(SaveGame saveGame);
    }
}
