/*
 * Switches one save-slot card between its empty and filled states. MarkAsEmpty shows only the add
 * button, hides the play-time pill and clears the date. MarkAsAvailable shows the select and
 * delete buttons and fills the preformatted play time and date strings. Both then pass the state
 * on to each ISaveSlotCallbacks on this object or its active children, so extra widgets can react
 * to it.
 */
namespace Gallenia.SimpleUiKit.Core.Save_Slot_Selection
{
    using Gallenia.SimpleSaveSystem.Core.Save_Game_Data;
    using TMPro;
    using UnityEngine;

    public class SaveSlot : MonoBehaviour
    {
        [SerializeField]
        private SaveSlotButton saveSlotButtonAdd;

        [SerializeField]
        private SaveSlotButton saveSlotButtonSelect;

        [SerializeField]
        private SaveSlotButton saveSlotButtonDelete;

        [SerializeField]
        private GameObject playTimePill;

        [SerializeField]
        private TextMeshProUGUI playTimeText;

        [SerializeField]
        private TextMeshProUGUI saveGameUpdatedAtText;

        public void MarkAsEmpty()
        {
            saveSlotButtonAdd.gameObject.SetActive(true);
            saveSlotButtonDelete.gameObject.SetActive(false);
            saveSlotButtonSelect.gameObject.SetActive(false);
            playTimePill.SetActive(false);
            saveGameUpdatedAtText.text = "";
            // Looked up on every call rather than cached, so callbacks added later are found.
            // Inactive children are skipped.
            ISaveSlotCallbacks[] saveSlotCallbacks = GetComponentsInChildren<ISaveSlotCallbacks>();
            foreach (var saveSlotCallback in saveSlotCallbacks)
            {
                saveSlotCallback.MarkAsEmpty();
            }
        }

        public void MarkAsAvailable(string updatedAt, string playTime, SaveGame saveGame)
        {
            saveSlotButtonAdd.gameObject.SetActive(false);
            saveSlotButtonSelect.gameObject.SetActive(true);
            saveSlotButtonDelete.gameObject.SetActive(true);
            playTimePill.SetActive(true);
            playTimeText.text = playTime;
            saveGameUpdatedAtText.text = updatedAt;
            ISaveSlotCallbacks[] saveSlotCallbacks = GetComponentsInChildren<ISaveSlotCallbacks>();
            foreach (var saveSlotCallback in saveSlotCallbacks)
            {
                saveSlotCallback.MarkAsAvailable(saveGame);
            }
        }
    }
}
