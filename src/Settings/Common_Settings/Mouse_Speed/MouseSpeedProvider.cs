/*
 * Connects a settings slider to MouseSpeed. The slider's 0 to 1 value is stored as is, and
 * MouseSpeed turns it into a real speed.
 */
using Gallenia.SimpleUiKit.Core.Settings.Interface;
using Gallenia.SimpleUiKit.Core.Settings.Scriptable_Objects;
using UnityEngine;
using Zenject;

namespace Gallenia.SimpleUiKit.Core.Settings.Common_Settings.Mouse_Speed
{
    public class MouseSpeedProvider : MonoBehaviour, ISettingsSliderProvider
    {
        [Inject]
        private MouseSpeed _mouseSpeed;

        public string FormatText(float value)
        {
            // The normalized value is shown as a truncated percentage, so 0.25 shows as "25%".
            return ((int)(value * 100)) + "%";
        }

        public string GetId()
        {
            return "mouse-speed";
        }

        public float GetInitialValueBetween0And1()
        {
            return _mouseSpeed.GetCurrentSpeedNormalized();
        }

        /// <summary>
        /// Left empty because this slider needs no lookup from its settings item.
        /// </summary>
        public void Initialize(SettingsItem settingsItem)
        {
        }

        public void OnValueChanged(float value)
        {
            _mouseSpeed.ChangeTo(value);
        }
    }
}
