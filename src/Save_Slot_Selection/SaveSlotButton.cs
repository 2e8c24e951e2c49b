/*
 * Handles a click or confirm on one save-slot button by checking its id for substrings. The slot
 * number is the sibling index of the enclosing SaveSlot. The container is hidden first in every
 * case. Delete opens the deletion dialog after 0.5 s. Select and add defer to a
 * SaveSlotButtonOverride when one is present. Any other case loads that slot and swaps scenes
 * through the LoadingScreen.
 */
namespace Gallenia.SimpleUiKit.Core.Save_Slot_Selection
{
    using System.Collections.Generic;
    using Gallenia.SimpleAudioSolution.Access;
    using Gallenia.SimpleCoroutines;
    using Gallenia.SimpleCodePatterns.Singleton;
    using Gallenia.SimpleSaveSystem.Core;
    using Gallenia.SimpleUiKit.Core.Loading_Screen;
    using Gallenia.SimpleUiKit.Core.Select;
    using UnityEngine;
    using Zenject;

    public class SaveSlotButton : Selectable
    {
        [SerializeField]
        private string id;

        [SerializeField]
        private List<string> scenesToUnload;

        [SerializeField]
        private List<string> scenesToLoad;

        [Inject]
        private SaveSlotDeletionDialog _saveSlotDeletionDialog;

        [Inject]
        private SaveSlotAlphaContainer saveSlotAlphaContainer;

        [Inject]
        private ISaveService _saveService;

        private SaveSlot saveSlot;

        private void Awake()
        {
            saveSlot = GetComponentInParent<SaveSlot>();
        }

        public override string GetId()
        {
            return id;
        }

        protected override void OnInvoke()
        {
            // Example: the third SaveSlot under its parent has sibling index 2, and 2 is the slot
            // handed to the dialog or the save service.
            int clickedSaveSlot = saveSlot.transform.GetSiblingIndex();
            saveSlotAlphaContainer.Hide();
            // Checks run in order, so an id containing both "delete" and "select" is treated as a
            // delete.
            if (id.Contains("delete"))
            {
                StartCoroutine(Coroutines.InvokeAction(() => _saveSlotDeletionDialog.Show(clickedSaveSlot), 0.5f));
            }
            else if (id.Contains("select") && TryGetComponent(out SaveSlotButtonOverride overrideSelector))
            {
                overrideSelector.ExecuteSelectOverride();
            }
            else if (id.Contains("add") && TryGetComponent(out SaveSlotButtonOverride overrideAdder))
            {
                overrideAdder.ExecuteAddOverride();
            }
            else
            {
                _saveService.Load(clickedSaveSlot);
                LoadingScreen.Instance.FadeInAndUnloadAndLoad(scenesToUnload, scenesToLoad);
            }
        }

        public void OnClick()
        {
            OnInvoke();
        }
    }
}
