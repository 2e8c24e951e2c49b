/*
 * Confirmation dialog for deleting one save slot. Show reads the slot's play time and last save
 * date, puts the one-based slot number in the header and slides in from the right. While the
 * dialog is fully visible and no menu is open, the Confirm and Back inputs trigger Confirm and
 * Close. Confirm deletes the slot, shows the container again and refreshes every SaveSlots list
 * inside it. Close plays the back sound, slides out and shows the container after 0.5 s.
 */
namespace Gallenia.SimpleUiKit.Core.Save_Slot_Selection
{
    using Gallenia.SimpleAudioSolution.Access;
    using Gallenia.SimpleCoroutines;
    using Gallenia.SimpleSaveSystem.Core;
    using Gallenia.SimpleUiKit.Core.Input;
    using Gallenia.SimpleUiKit.Core.Menu;
    using Gallenia.SimpleUiKit.Core.Simple_UI_Element;
    using Gallenia.SimpleInput;
    using Gallenia.SimpleLocalization.Unity.Core;
    using Gallenia.SimpleCodePatterns.Singleton;
    using TMPro;
    using UnityEngine;
    using Zenject;

    public class SaveSlotDeletionDialog : SimpleUiElement
    {
        [SerializeField]
        private string backSoundKey;

        [SerializeField]
        private string confirmSoundKey;

        [SerializeField]
        private TextMeshProUGUI headingText;

        [SerializeField]
        private TextMeshProUGUI playtimeText;

        [SerializeField]
        private TextMeshProUGUI updatedAtText;

        [Inject]
        private ISaveService _saveService;

        [Inject]
        private InputService _inputService;

        [Inject]
        private SaveSlotAlphaContainer saveSlotAlphaContainer;

        [InjectOptional]
        private MenuCanvas _menuCanvas;

        private int _saveSlot;

        public void Show(int index)
        {
            _saveSlot = index;
            // Shows the zero-based index plus one, so slot 0 is labelled 1.
            headingText.text = LocalizationService.Instance.ResolveLocalizationKey("save-slot-deletion.header") + " " + (index + 1);
            // GetSaveGame is read straight after Load, so the details shown come from this slot.
            _saveService.Load(_saveSlot);
            var saveGame = _saveService.GetSaveGame();
            // Example: 27 h 5 min gives "27:05h". Hours come from the truncated TotalHours, so 125
            // h shows as "125:00h" rather than wrapping at a day.
            playtimeText.text = $"{(int) saveGame.timePlayed.TotalHours:00}:{saveGame.timePlayed.Minutes:00}h";
            updatedAtText.text = saveGame.lastSaveDate.ToString("dd.MM.yyyy HH:mm");
            FadeInFromRight();
        }

        private void Update()
        {
            // _menuCanvas is optional; without one, only the dialog's visibility gates input.
            if (!IsCompletelyVisible() || (_menuCanvas && !_menuCanvas.IsHidden()))
            {
                return;
            }

            // Confirm is checked first, so pressing both buttons in the same frame confirms.
            if (_inputService.GetButtonDown(InputActions.Confirm))
            {
                Confirm();
            }
            else if (_inputService.GetButtonDown(InputActions.Back))
            {
                Close();
            }
        }

        public void Close()
        {
            if (!string.IsNullOrWhiteSpace(backSoundKey))
            {
                SoundAccess.GetInstance().PlayOneShot2D(backSoundKey);
            }
            FadeOutToRight();
            StartCoroutine(Coroutines.InvokeAction(() => saveSlotAlphaContainer.Show(), 0.5f));
        }

        public void Confirm()
        {
            if (!string.IsNullOrWhiteSpace(confirmSoundKey))
            {
                SoundAccess.GetInstance().PlayOneShot2D(confirmSoundKey);
            }
            _saveService.Delete(_saveSlot);
            FadeOutToRight();
            // Shown at once here, unlike the 0.5 s delay in Close.
            saveSlotAlphaContainer.Show();
            // Refreshing re-reads every slot, so the deleted card turns empty and the selection
            // resets to the first available button.
            SaveSlots[] allSaveSlots = saveSlotAlphaContainer.GetComponentsInChildren<SaveSlots>();
            foreach (var slot in allSaveSlots)
            {
                slot.RefreshSaveSlotEntries();
            }
        }
    }
}
