/*
 * Connects a settings slider to ControllerSpeed. The slider's 0 to 1 value is stored as is, and
 * ControllerSpeed turns it into a real speed.
 */
using Gallenia.SimpleUiKit.Core.Settings.Interface;
using Gallenia.SimpleUiKit.Core.Settings.Scriptable_Objects;
using UnityEngine;
using Zenject;

namespace Gallenia.SimpleUiKit.Core.Settings.Common_Settings.Controller_Speed
{
    public class ControllerSpeedProvider : MonoBehaviour, ISettingsSliderProvider
    {
        [Inject]
        private ControllerSpeed controllerSpeed;

        public string FormatText(float value)
        {
            // The normalized value is shown as a truncated percentage, so 0.5 shows as "50%" and
            // 0.999 as "99%".
            return ((int)(value * 100)) + "%";
        }

        public string GetId()
        {
            return "controller-speed";
        }

        public float GetInitialValueBetween0And1()
        {
            return controllerSpeed.GetCurrentSpeedNormalized();
        }

        /// <summary>
        /// Left empty because this slider needs no lookup from its settings item.
        /// </summary>
        public void Initialize(SettingsItem settingsItem)
        {
        }

        public void OnValueChanged(float value)
        {
            controllerSpeed.ChangeTo(value);
        }
    }
}
