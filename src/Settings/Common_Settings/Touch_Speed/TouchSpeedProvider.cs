/*
 * Connects the touch-speed slider row to TouchSpeed. The settings slider finds this provider by
 * its id, reads the starting position from it and passes every slider change straight to
 * TouchSpeed to be stored.
 */
using Gallenia.SimpleUiKit.Core.Settings.Interface;
using Gallenia.SimpleUiKit.Core.Settings.Scriptable_Objects;
using UnityEngine;
using Zenject;

namespace Gallenia.SimpleUiKit.Core.Settings.Common_Settings.Touch_Speed
{
    public class TouchSpeedProvider : MonoBehaviour, ISettingsSliderProvider
    {
        [Inject] private TouchSpeed touchSpeed;
        
        public string FormatText(float value)
        {
            // The cast truncates rather than rounds, so 0.456 shows as 45%.
            return $"{(int) (value * 100)}%";
        }

        public string GetId()
        {
            return "touch-speed";
        }

        public float GetInitialValueBetween0And1()
        {
            return touchSpeed.GetCurrentSpeedNormalized();
        }

        public void Initialize(SettingsItem settingsItem)
        {
            
        }
        public void OnValueChanged(float value)
        {
            touchSpeed.ChangeTo(value);
        }
    }
}
