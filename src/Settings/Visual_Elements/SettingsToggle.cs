/*
 * On and off picker for a settings row, backed by the toggle provider whose id matches the item's.
 * The state is kept as index 0 for on and 1 for off, so Next turns it off and Previous turns it
 * on. Each change plays the optional sound, reports the boolean to the provider and relabels the
 * row with localized on or off text.
 */
using System.Collections.Generic;
using System.Linq;
using Gallenia.SimpleAudioSolution.Access;
using Gallenia.SimpleCodePatterns.Singleton;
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
    public class SettingsToggle : MonoBehaviour, ILocalized
    {
        [SerializeField] private Button previousButton;
        [SerializeField] private Button nextButton;
        [SerializeField] private string selectSound;

        [Inject] private List<ISettingsToggleProvider> _settingsToggleProviders;
        
        private TextMeshProUGUI _text;

        private int _currentIndex;
        private ISettingsToggleProvider _settingsToggleProvider;
        private SettingsItem _settingsItem;

        private void InitializeIfNecessary()
        {
            if (_text)
            {
                return;
            }

            _text = GetComponentInChildren<TextMeshProUGUI>();
        }

        public void Apply(SettingsItem settingsItem)
        {
            InitializeIfNecessary();
            
            _settingsItem = settingsItem;
            AddProvider();
            // State true maps to index 0, false to index 1; without a provider the toggle shows on.
            Select(_settingsToggleProvider?.GetInitialState() == false ? 1 : 0, true);
        }

        private void AddProvider()
        {
            // The first matching id wins; a missing provider only logs a warning, and later
            // changes are then not reported anywhere.
            _settingsToggleProvider = _settingsToggleProviders.FirstOrDefault(s => s.GetId() == _settingsItem.id);

            if (_settingsToggleProvider == null)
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
            // Only two positions exist, so stepping past on or off is ignored.
            if (index < 0 || index >= 2)
            {
                return;
            }

            _currentIndex = index;
            
            // The initial display skips the sound and the provider call, so opening the row does
            // not save the same value again.
            if (!initial)
            {
                if (!string.IsNullOrWhiteSpace(selectSound))
                {
                    SoundAccess.GetInstance().PlayOneShot2D(selectSound);
                }
            
                // Index 0 converts to true, so choosing off sends false.
                _settingsToggleProvider?.OnSelectionChanged(_currentIndex == 0);
            }

            // On disables the previous button, and off disables the next button.
            previousButton.interactable = _currentIndex > 0;
            nextButton.interactable =_currentIndex < 1;
            
            UpdateTexts();
        }

        public void OnLanguageHasChanged()
        {
            UpdateTexts();
        }

        private void UpdateTexts()
        {
            InitializeIfNecessary();
            // The label is read from the localization keys for on and off and is resolved again
            // when the language changes.
            _text.text = LocalizationService.Instance.ResolveLocalizationKey(_currentIndex == 0
                    ? "settings.toggle.on"
                    : "settings.toggle.off");
        }
    }
}
