// Replacement of the maker's Gallenia.SimpleAudioSolution package, own code written from the kit's
// calls. It is also the audio device stand-in: nothing sounds, a played key is logged, and volumes are
// kept per mixer group in PlayerPrefs.
using UnityEngine;

namespace Gallenia.SimpleAudioSolution.Access
{
    public class SoundAccess
    {
        private static SoundAccess _instance;

        public static SoundAccess GetInstance()
        {
            return _instance ??= new SoundAccess();
        }

        public void PlayOneShot2D(string key)
        {
            Debug.Log($"Sound played: {key}");
        }

        public void ApplyVolume(string groupName, float value)
        {
            PlayerPrefs.SetFloat("volume." + groupName, value);
            PlayerPrefs.Save();
        }

        /// <summary>1 when the group's volume was never set.</summary>
        public float RetrieveVolume(string groupName)
        {
            return PlayerPrefs.GetFloat("volume." + groupName, 1f);
        }
    }
}

namespace Gallenia.SimpleAudioSolution.Emitter
{
    public class SoundEmitter : MonoBehaviour
    {
        [SerializeField] private float volume = 1f;

        public float GetVolume()
        {
            return volume;
        }

        public void SetVolume(float value)
        {
            volume = value;
        }
    }
}
