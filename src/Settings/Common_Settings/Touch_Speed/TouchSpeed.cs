/*
 * Stores a normalized touch-speed setting in player prefs and maps it onto the serialized speed
 * range. TouchSpeedProvider writes slider values here, and GetCurrentSpeed converts them to a
 * speed.
 */
using Gallenia.SimpleSaveSystem.Player_Prefs_Wrapper;
using UnityEngine;

namespace Gallenia.SimpleUiKit.Core.Settings.Common_Settings.Touch_Speed
{
    public class TouchSpeed : MonoBehaviour
    {
        private const string PlayerPrefKey = "touch-speed";

        [SerializeField] private Vector2 speedRange;

        public float GetCurrentSpeed()
        {
            // For example, a speedRange of (2, 10) with a stored 0.25 gives 4, and with nothing
            // stored the default 0.5 gives 6.
            return Mathf.Lerp(speedRange.x, speedRange.y, GetCurrentSpeedNormalized());
        }

        public void ChangeTo(float value)
        {
            PlayerPrefsGeneric.SetFloat(PlayerPrefKey, value);
            PlayerPrefsGeneric.Save();
        }

        public float GetCurrentSpeedNormalized()
        {
            return PlayerPrefsGeneric.HasKey(PlayerPrefKey) ? PlayerPrefsGeneric.GetFloat(PlayerPrefKey) : 0.5f;
        }
    }
}
