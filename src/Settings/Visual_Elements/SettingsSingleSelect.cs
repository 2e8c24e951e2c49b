/*
 * Left and right option picker for a settings row. Its options come from the provider, among all
 * injected single-select providers, whose id matches the item's. Apply picks the provider and
 * shows its initial index without notifying it. Previous and Next then step within the provider's
 * count, play the optional sound, report the new index to the provider, disable the button at
 * either end and refresh the localized option text.
 */
using System.Collections.Generic;
using System.Linq;
using Gallenia.SimpleAudioSolution.Access;
using Gallenia.SimpleLocalization.Unity.Components;
using Gallenia.SimpleLocalization.Unity.Core;
using Gallenia.SimpleUiKit.Core.Settings.Interface;
using Gallenia.SimpleUiKit.Core.Settings.Scriptable_Objects;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Gallenia.SimpleUiKit.Core.Settings.Visual_Elements
{
    public class SettingsSingleSelect : MonoBehaviour, ILocalized
    {

        [SerializeField] private Button previousButton;
        [SerializeField] private Button nextButton;
        [SerializeField] private string selectSound;

        [Inject] private List<ISettingsSingleSelectProvider> _settingsSingleSelectProviders;
        
        private TextMeshProUGUI _text;

        private int _currentIndex;
        private ISettingsSingleSelectProvider _settingsSingleSelectProvider;
        private SettingsItem _settingsItem;

        private void InitializeIfNecessary()
        {
            if (_text)
            {
                return;
            }

            // Uses the first TextMeshPro label under this object; the Unity null check means it is
            // looked up again only when it is missing.
            _text = GetComponentInChildren<TextMeshProUGUI>();
        }

        public void Apply(SettingsItem settingsItem)
        {
            InitializeIfNecessary();
            
            _settingsItem = settingsItem;
            AddProvider();
            // A missing provider is only warned about; the row then has no options to select.
            Select(_settingsSingleSelectProvider?.GetInitialIndex() ?? 0, true);
        }

        private void AddProvider()
        {
            // The first provider whose GetId equals the item's id is used, so duplicate ids
            // resolve to the earliest one in the injected list.
            _settingsSingleSelectProvider = _settingsSingleSelectProviders.FirstOrDefault(s => s.GetId() == _settingsItem.id);

            if (_settingsSingleSelectProvider == null)
            {
                Debug.LogWarning($"Didn't find provider for setting with id: {_settingsItem.id}");
            }
        }

        public void Previous()
        {
            Select(_currentIndex - 1);
        }
        
        public void Next()
        {
            Select(_currentIndex + 1);
        }
        
        private void Select(int index, bool initial = false)
        {
            // Out-of-range steps are ignored, so pressing past either end does nothing; with a
            // count of 3, Next from index 2 tries 3 and returns.
            if (index < 0 || index >= (_settingsSingleSelectProvider?.GetCount() ?? 0))
            {
                return;
            }

            _currentIndex = index;
            
            // The initial selection only updates the display, so showing a row does not play a
            // sound or write the setting back.
            if (!initial)
            {
                if (!string.IsNullOrWhiteSpace(selectSound))
                {
                    SoundAccess.GetInstance().PlayOneShot2D(selectSound);
                }
            
                _settingsSingleSelectProvider.OnSelectionChanged(_currentIndex);
            }

            // With a count of 3, index 0 disables the previous button, index 2 disables the next
            // button, and index 1 enables both.
            previousButton.interactable = _currentIndex > 0;
            nextButton.interactable = _currentIndex < _settingsSingleSelectProvider.GetCount() - 1;
            
            UpdateTexts();
        }

        public void OnLanguageHasChanged()
        {
            UpdateTexts();
        }

        private void UpdateTexts()
        {
            InitializeIfNecessary();
            
            if (_settingsSingleSelectProvider == null)
            {
                return;
            }

            _text.text = _settingsSingleSelectProvider.GetLocalizedOption(_currentIndex);
        }
    }
}
