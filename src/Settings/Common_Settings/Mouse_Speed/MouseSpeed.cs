/*
 * Stores the mouse speed as a 0 to 1 value in PlayerPrefs under "mouse-speed". GetCurrentSpeed
 * maps it into the inspector speedRange.
 */
using Gallenia.SimpleSaveSystem.Player_Prefs_Wrapper;
using UnityEngine;

namespace Gallenia.SimpleUiKit.Core.Settings.Common_Settings.Mouse_Speed
{
    public class MouseSpeed : MonoBehaviour
    {
        private const string PlayerPrefKey = "mouse-speed";

        [SerializeField]
        private Vector2 speedRange;

        public float GetCurrentSpeed()
        {
            // With speedRange (2, 10) and a stored 0.75 this gives 8; the 0.5 default gives 6.
            // Mathf.Lerp clamps the stored value to 0..1.
            return Mathf.Lerp(speedRange.x, speedRange.y, GetCurrentSpeedNormalized());
        }

        public void ChangeTo(float value)
        {
            PlayerPrefsGeneric.SetFloat(PlayerPrefKey, value);
            PlayerPrefsGeneric.Save();
        }

        public float GetCurrentSpeedNormalized()
        {
            if (PlayerPrefsGeneric.HasKey(PlayerPrefKey)) return PlayerPrefsGeneric.GetFloat(PlayerPrefKey);
            return 0.5f;
        }
    }
}
