/*
 * Connects a volume slider to one audio mixer group. Initialize finds the group from the settings
 * item's id, and the value methods then read and write the volume through SoundAccess, using the
 * group's name as the key. Initialize has to run before OnValueChanged or
 * GetInitialValueBetween0And1, because _audioMixerGroup stays null until then.
 */
using Gallenia.SimpleAudioSolution.Access;
using Gallenia.SimpleUiKit.Core.Settings.Interface;
using Gallenia.SimpleUiKit.Core.Settings.Scriptable_Objects;
using UnityEngine;
using UnityEngine.Audio;
using Zenject;

namespace Gallenia.SimpleUiKit.Core.Settings.Common_Settings.Audio
{
    public class VolumeProvider : MonoBehaviour, ISettingsSliderProvider
    {
        /// <summary>
        /// Returned by GetId. It is separate from settingsItem.id, which Initialize uses for the
        /// mixer lookup.
        /// </summary>
        [SerializeField]
        private string id;
        
        [Inject]
        private AudioMixerGroupsById _audioMixerGroupsById;
        
        private AudioMixerGroup _audioMixerGroup;

        public void Initialize(SettingsItem settingsItem)
        {
            _audioMixerGroup = _audioMixerGroupsById.Get(settingsItem.id);
        }
        
        public void OnValueChanged(float value)
        {
            SoundAccess.GetInstance().ApplyVolume(_audioMixerGroup.name, value);
        }

        public float GetInitialValueBetween0And1()
        {
            return SoundAccess.GetInstance().RetrieveVolume(_audioMixerGroup.name);
        }

        public string FormatText(float value)
        {
            // The fraction is truncated, so 0.755 shows as "75%".
            return ((int)(value * 100)) + "%";
        }

        public string GetId()
        {
            return id;
        }
    }
}
