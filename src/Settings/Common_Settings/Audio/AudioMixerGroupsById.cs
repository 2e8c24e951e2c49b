/*
 * Looks up the AudioMixerGroup for a settings id from a dictionary filled in the inspector.
 */
using Bewildered;
using UnityEngine;
using UnityEngine.Audio;

namespace Gallenia.SimpleUiKit.Core.Settings.Common_Settings.Audio
{
    public class AudioMixerGroupsById : MonoBehaviour
    {
        [SerializeField]
        private UDictionary<string, AudioMixerGroup> audioMixerGroups;

        public AudioMixerGroup Get(string settingsId)
        {
            return audioMixerGroups[settingsId];
        }
    }
}
