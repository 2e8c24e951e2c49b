/*
 * Keyboard or gamepad navigation over the save-slot cards, built on SingleSelect. Start collects
 * the SaveSlot cards below it in hierarchy order and refreshes them. Slot i is looked up in the
 * save service and its card is filled with date and play time, or marked empty. Selectables are
 * then rebuilt and the first available one is selected immediately. Update maps Right, Left and
 * Confirm to next, previous and invoke, but only while the container is fully visible and any menu
 * is hidden.
 */
namespace Gallenia.SimpleUiKit.Core.Save_Slot_Selection
{
    using System.Collections.Generic;
    using System.Linq;
    using Gallenia.SimpleInput;
    using Gallenia.SimpleSaveSystem.Core;
    using Gallenia.SimpleSaveSystem.Core.Save_Game_Data;
    using Gallenia.SimpleUiKit.Core.Input;
    using Gallenia.SimpleUiKit.Core.Menu;
    using Gallenia.SimpleUiKit.Core.Select;
    using TMPro;
    using UnityEngine;
    using Zenject;

    public class SaveSlots : SingleSelect
    {
        [Inject]
        private SaveSlotAlphaContainer saveSlotAlphaContainer;

        [Inject]
        private InputService _inputService;

        [Inject]
        private ISaveService _saveService;

        [InjectOptional]
        private MenuCanvas _menuCanvas;

        private List<SaveSlot> _saveSlotEntries;

        protected override void Start()
        {
            base.Start();
            // A card's list position is its save-slot number, so hierarchy order decides which
            // slot each card shows.
            _saveSlotEntries = GetComponentsInChildren<SaveSlot>().ToList();
            RefreshSaveSlotEntries();
        }

        private void Update()
        {
            // A missing container also blocks input, because the unassigned reference fails the
            // bool check.
            if (!saveSlotAlphaContainer || !saveSlotAlphaContainer.IsCompletelyVisible() || (_menuCanvas && !_menuCanvas.IsHidden()))
            {
                return;
            }

            if (_inputService.GetButtonDown(InputActions.Right))
            {
                SelectNext();
            }
            else if (_inputService.GetButtonDown(InputActions.Left))
            {
                SelectPrevious();
            }
            else if (_inputService.GetButtonDown(InputActions.Confirm))
            {
                InvokeSelectable();
            }
        }

        public void RefreshSaveSlotEntries()
        {
            for (int i = 0; i < _saveSlotEntries.Count; i++)
            {
                if (_saveService.Exists(i))
                {
                    FillMetaDataForSaveSlot(i);
                }
                else
                {
                    _saveSlotEntries[i].MarkAsEmpty();
                }
            }
            // Rebuilt after marking, since marking switches the cards' buttons on and off.
            // Selection is reset and then restarted at the first selectable entry.
            SearchForNewSelectables();
            SelectImmediateFirstAvailable();
        }

        private void FillMetaDataForSaveSlot(int slot)
        {
            _saveService.Load(slot);
            SaveGame saveGame = _saveService.GetSaveGame();
            // Example: 90 minutes played gives "01:30h"; the date uses day.month.year with a
            // 24-hour time.
            _saveSlotEntries[slot].MarkAsAvailable(saveGame.lastSaveDate.ToString("dd.MM.yyyy HH:mm"), $"{(int) saveGame.timePlayed.TotalHours:00}:{saveGame.timePlayed.Minutes:00}h", saveGame);
        }
    }
}
