/*
 * Vertical list of settings rows for one category, built on SingleSelect to track the highlighted
 * row. Apply rebuilds the rows from a category and selects the first one; the dialog then calls
 * the Switch and Hold methods, which move the highlight or forward left and right input to the
 * highlighted entry. When a gamepad was the last input used, Update eases the surrounding
 * ScrollRect toward a top or bottom position that is set after each vertical move.
 */
using Gallenia.SimpleInput;
using Gallenia.SimpleTools.Transform_Handling;
using Gallenia.SimpleUiKit.Core.Select;
using Gallenia.SimpleUiKit.Core.Settings.Scriptable_Objects;
using Gallenia.SimpleUiKit.Core.Tab_Dialog;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Gallenia.SimpleUiKit.Core.Settings.Visual_Elements
{
    public class SettingsDialogSelectionList : SingleSelect, ITabDialogCategoryViewer
    {
        [SerializeField] private GameObject settingsEntryPrefab;
        [SerializeField] private float scrollSpeed;
        
        [Inject] private DiContainer _diContainer;
        [Inject] private InputService _inputService;

        private ScrollRect _scrollRect;
        private float _scrollViewPositionTarget;

        private void InitializeIfNecessary()
        {
            if (_scrollRect != null)
            {
                return;
            }

            _scrollRect = GetComponentInParent<ScrollRect>();
        }

        private void Update()
        {
            // Nothing scrolls for non-gamepad input or while no row is active.
            if (_inputService.LastUsedInputType != InputType.Gamepad || GetActiveIndex() == -1)
            {
                return;
            }
            
            InitializeIfNecessary();

            // Each frame moves a fixed fraction of the remaining distance; with scrollSpeed 0.2,
            // going from 1 toward 0 gives 0.8, then 0.64, then 0.512, so the speed depends on the
            // frame rate.
            _scrollRect.normalizedPosition = new Vector2(0,
                Mathf.Lerp(_scrollRect.normalizedPosition.y, _scrollViewPositionTarget, scrollSpeed));
        }

        public void Apply(ITabDialogCategory tabDialogCategory)
        {
            InitializeIfNecessary();
            
            // Old rows are destroyed and unregistered before new ones are added, so selection
            // indexes start again from 0.
            ChildDeleter.DeleteAllChildren(transform);
            ClearSelectables();
            
            var index = 0;
            foreach (var tabDialogItem in tabDialogCategory.GetTabDialogItems())
            {
                // Platform-excluded items are skipped without using up an index, so the index
                // passed on counts only the rows that are shown.
                if (((SettingsItem) tabDialogItem).excludedRuntimePlatforms.Contains(Application.platform))
                {
                    continue;
                }
                
                // The entry is created through the container so that its controls receive their
                // injected provider lists.
                var settingsDialogSelectionEntry = _diContainer.InstantiatePrefabForComponent<SettingsDialogSelectionEntry>(settingsEntryPrefab, transform);
                settingsDialogSelectionEntry.Apply(index, tabDialogItem);
                RegisterSelectable(settingsDialogSelectionEntry);
                index++;
            }

            DeselectAllImmediate();
            SelectImmediate(0);
        }

        public void SwitchToUpperIfPossible()
        {
            SelectPrevious();
            UpdateScrollView();
        }

        public void SwitchToLowerIfPossible()
        {
            SelectNext();
            UpdateScrollView();
        }

        private void UpdateScrollView()
        {
            // Only two positions are used: rows 0 to 4 keep the view at the top (1), and row 5 or
            // later scrolls it to the bottom (0). For example, moving down from row 4 to row 5
            // sets the target to 0.
            _scrollViewPositionTarget = GetActiveIndex() > 4 ? 0 : 1;
        }

        public void SwitchToRightIfPossible()
        {            
            ((SettingsDialogSelectionEntry) GetCurrent()).SwitchRight();
        }

        public void SwitchToLeftIfPossible()
        {
            ((SettingsDialogSelectionEntry) GetCurrent()).SwitchLeft();
        }

        public void HoldRightIfPossible()
        {
            ((SettingsDialogSelectionEntry) GetCurrent()).HoldRight();
        }

        public void HoldLeftIfPossible()
        {
            ((SettingsDialogSelectionEntry) GetCurrent()).HoldLeft();
        }
    }
}
