/*
 * Settings row control that connects a 0-to-1 UI slider to the slider provider whose id matches
 * the item's. Apply sets the slider to the provider's stored value and listens for changes. Every
 * change updates the label and calls the provider, and HoldLeft and HoldRight move the value over
 * time for held input.
 */
using System.Collections.Generic;
using System.Linq;
using Gallenia.SimpleUiKit.Core.Settings.Interface;
using Gallenia.SimpleUiKit.Core.Settings.Scriptable_Objects;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Gallenia.SimpleUiKit.Core.Settings.Visual_Elements
{
    public class SettingsSlider : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI text;

        [Inject] private List<ISettingsSliderProvider> _settingsSliderProviders;

        private ISettingsSliderProvider _settingsSliderProvider;
        private Slider _slider;

        private SettingsItem _settingsItem;

        public void Apply(SettingsItem settingsItem)
        {
            _settingsItem = settingsItem;
            AddProvider();
        }

        private void AddProvider()
        {
            _slider = GetComponentInChildren<Slider>();
            _settingsSliderProvider = _settingsSliderProviders.FirstOrDefault(s => s.GetId() == _settingsItem.id);

            if (_settingsSliderProvider == null)
            {
                Debug.LogWarning($"Didn't find provider for setting with id: {_settingsItem.id}");
                return;
            }

            _settingsSliderProvider.Initialize(_settingsItem);

            _slider.value = _settingsSliderProvider.GetInitialValueBetween0And1();
            // Called directly so that the label and the provider get the initial value even when
            // setting the slider fired no listener. For touch speed with nothing stored, this
            // writes 0.5 back.
            OnValueChanged(_slider.value);

            // Removed first so that applying the same row again keeps a single listener.
            _slider.onValueChanged.RemoveListener(OnValueChanged);
            _slider.onValueChanged.AddListener(OnValueChanged);
        }

        private void OnValueChanged(float value)
        {
            // A plain percentage is used when no provider is known; otherwise the provider's own
            // format replaces it.
            text.text = $"{(int) (value * 100)}%";

            if (_settingsSliderProvider != null)
            {
                text.text = _settingsSliderProvider.FormatText(value);
                _settingsSliderProvider.OnValueChanged(value);
            }
        }

        public void HoldRight()
        {
            // Unscaled delta time sweeps the full range in one second of holding even when time is
            // scaled, about 0.017 per frame at 60 fps; setting the value raises onValueChanged,
            // which reaches the provider.
            _slider.value = Mathf.Clamp01(_slider.value + Time.unscaledDeltaTime);
        }

        public void HoldLeft()
        {
            _slider.value = Mathf.Clamp01(_slider.value - Time.unscaledDeltaTime);
        }
    }
}
