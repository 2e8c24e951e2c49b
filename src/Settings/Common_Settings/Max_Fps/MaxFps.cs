/*
 * Keeps the frame-rate caps and their localization name keys as parallel inspector lists. Each
 * change stores the chosen index, not the rate, in PlayerPrefs under "max-fps" and sets
 * Application.targetFrameRate. Start applies the stored index again, or index 2 when nothing has
 * been stored.
 */
using System.Collections.Generic;
using Gallenia.SimpleCodePatterns.Singleton;
using Gallenia.SimpleLocalization.Unity.Core;
using Gallenia.SimpleSaveSystem.Player_Prefs_Wrapper;
using UnityEngine;

namespace Gallenia.SimpleUiKit.Core.Settings.Common_Settings.Max_Fps
{
    public class MaxFps : MonoBehaviour
    {
        private const string PlayerPrefKey = "max-fps";

        /// <summary>
        /// Matched by index with nameKeys, so entry i of each list describes the same option.
        /// </summary>
        [SerializeField]
        private List<int> maxFps;

        [SerializeField]
        private List<string> nameKeys;

        private void Start()
        {
            Change(GetCurrentIndex());
        }

        public int GetCount()
        {
            // Uses the shorter of the two lists, so a cap without a name key is not offered.
            return Mathf.Min(maxFps.Count, nameKeys.Count);
        }

        public void Change(int index)
        {
            Debug.Log($"Setting target frame rate to [{maxFps[index]}].");
            PlayerPrefsGeneric.SetInt(PlayerPrefKey, index);
            PlayerPrefsGeneric.Save();
            // Takes effect right away, after the index has been saved to disk.
            Application.targetFrameRate = maxFps[index];
        }

        public int GetCurrentIndex()
        {
            // With nothing saved, index 2 is used, which is the third entry of maxFps.
            if (!PlayerPrefsGeneric.HasKey(PlayerPrefKey))
                return 2;
            
            return PlayerPrefsGeneric.GetInt(PlayerPrefKey);
        }

        public string GetName(int index)
        {
            return SingletonMonoBehaviour<LocalizationService>.Instance.ResolveLocalizationKey(nameKeys[index]);
        }
    }
}
