/*
 * Hooks that SaveSlotButton calls in place of loading the slot for select and add ids.
 */
namespace Gallenia.SimpleUiKit.Core.Save_Slot_Selection
{
    using UnityEngine;

    public abstract class SaveSlotButtonOverride : MonoBehaviour
    {
        public abstract void ExecuteSelectOverride();

        public abstract void ExecuteAddOverride();
    }
}
