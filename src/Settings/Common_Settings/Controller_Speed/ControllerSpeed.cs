/*
 * Stores the controller speed as a 0 to 1 value in PlayerPrefs under "controller-speed".
 * GetCurrentSpeed maps it into the inspector speedRange.
 */
using Gallenia.SimpleSaveSystem.Player_Prefs_Wrapper;
using UnityEngine;

namespace Gallenia.SimpleUiKit.Core.Settings.Common_Settings.Controller_Speed
{
    public class ControllerSpeed : MonoBehaviour
    {
        private const string PlayerPrefKey = "controller-speed";

        [SerializeField]
        private Vector2 speedRange;

        public float GetCurrentSpeed()
        {
            // With speedRange (1, 5) and a stored 0.25 this gives 2; the 0.5 default gives 3.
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
