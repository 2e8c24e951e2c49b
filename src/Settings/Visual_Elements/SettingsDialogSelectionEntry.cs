/*
 * One row of the settings list. Apply takes the settings item, shows exactly one of its three
 * child controls (slider, single-select or toggle) according to the item's type, and hands the
 * item to that control. Afterwards, the list calls SwitchLeft or SwitchRight on presses and
 * HoldLeft or HoldRight while a direction is held, and the entry forwards each call to the control
 * that handles it. The row label is resolved again from the item's name key whenever the language
 * changes.
 */
using Gallenia.SimpleLocalization.Unity.Components;
using Gallenia.SimpleLocalization.Unity.Core;
using Gallenia.SimpleUiKit.Core.Select;
using Gallenia.SimpleUiKit.Core.Settings.Scriptable_Objects;
using Gallenia.SimpleUiKit.Core.Tab_Dialog;
using TMPro;
using UnityEngine;

namespace Gallenia.SimpleUiKit.Core.Settings.Visual_Elements
{
    public class SettingsDialogSelectionEntry : Selectable, ILocalized
    {
        [SerializeField] private TextMeshProUGUI text;

        private ITabDialogItem _tabDialogItem;
        private SettingsItem _settingsItem;
        private SettingsSlider _settingsSlider;
        private SettingsSingleSelect _settingsSingleSelect;
        private SettingsToggle _settingsToggle;

        public void Apply(int index, ITabDialogItem tabDialogItem)
        {
            // The cast fails for items that are not SettingsItem assets; both fields refer to the
            // same object.
            _settingsItem = (SettingsItem) tabDialogItem;
            _tabDialogItem = tabDialogItem;
            // Searches with includeInactive so that a control hidden by an earlier Apply is still
            // found.
            _settingsSlider = GetComponentInChildren<SettingsSlider>(true);
            _settingsSingleSelect = GetComponentInChildren<SettingsSingleSelect>(true);
            _settingsToggle = GetComponentInChildren<SettingsToggle>(true);

            if (_settingsItem.settingsType == SettingsType.Slider)
            {
                _settingsSlider.gameObject.SetActive(true);
                _settingsSingleSelect.gameObject.SetActive(false);
                _settingsToggle.gameObject.SetActive(false);
                _settingsSlider.Apply(_settingsItem);
            }
            else if (_settingsItem.settingsType == SettingsType.SingleSelect)
            {
                _settingsSlider.gameObject.SetActive(false);
                _settingsSingleSelect.gameObject.SetActive(true);
                _settingsToggle.gameObject.SetActive(false);
                _settingsSingleSelect.Apply(_settingsItem);
            }
            else
            {
                // Any type other than Slider or SingleSelect falls through to the toggle.
                _settingsSlider.gameObject.SetActive(false);
                _settingsSingleSelect.gameObject.SetActive(false);
                _settingsToggle.gameObject.SetActive(true);
                _settingsToggle.Apply(_settingsItem);
            }
            
            UpdateTexts();
        }

        private void UpdateTexts()
        {
            // Guards calls that arrive before the first Apply, such as a language change.
            if (_tabDialogItem == null)
            {
                return;
            }

            text.text = LocalizationService.Instance.ResolveLocalizationKey(_tabDialogItem.GetNameKey());
        }

        public void OnLanguageHasChanged()
        {
            UpdateTexts();
        }

        /// <summary>
        /// A right press advances a single-select option or turns a toggle from on to off; sliders
        /// ignore single presses and move only through HoldRight.
        /// </summary>
        public void SwitchRight()
        {
            if (_settingsItem.settingsType == SettingsType.SingleSelect)
            {
                _settingsSingleSelect.Next();
            }
            else if (_settingsItem.settingsType == SettingsType.Toggle)
            {
                _settingsToggle.Next();
            }
        }

        public void SwitchLeft()
        {
            if (_settingsItem.settingsType == SettingsType.SingleSelect)
            {
                _settingsSingleSelect.Previous();
            }
            else if (_settingsItem.settingsType == SettingsType.Toggle)
            {
                _settingsToggle.Previous();
            }
        }

        public void HoldRight()
        {
            // Only sliders respond to a held direction; the other controls step once per press
            // instead.
            if (_settingsItem.settingsType != SettingsType.Slider)
            {
                return;
            }
            
            _settingsSlider.HoldRight();
        }

        public void HoldLeft()
        {
            if (_settingsItem.settingsType != SettingsType.Slider)
            {
                return;
            }
            
            _settingsSlider.HoldLeft();
        }
    }
}
