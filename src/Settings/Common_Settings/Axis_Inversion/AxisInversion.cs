/*
 * Stores one inversion flag per axis type in PlayerPrefs as 1 or 0 and converts it into a
 * multiplier of 1 or -1. Keys are "axis-inversion." followed by the lower-cased enum name. Until a
 * value is saved, the inspector default for that axis is used. Each save is written to disk at
 * once.
 */
using Bewildered;
using Gallenia.SimpleSaveSystem.Player_Prefs_Wrapper;
using UnityEngine;

namespace Gallenia.SimpleUiKit.Core.Settings.Common_Settings.Axis_Inversion
{
    public class AxisInversion : MonoBehaviour
    {
        private const string BASE_KEY = "axis-inversion.";
        
        [SerializeField]
        private UDictionary<AxisInversionType, bool> defaultValues;
        
        public void SaveSetting(AxisInversionType axisInversionType, bool value)
        {
            PlayerPrefsGeneric.SetInt(BuildKey(axisInversionType), value ? 1 : 0);
            PlayerPrefsGeneric.Save();
        }

        public bool GetCurrentSetting(AxisInversionType axisInversionType)
        {
            var key = BuildKey(axisInversionType);
            // With no saved key, the inspector default is used, and the lookup throws if that axis
            // has no entry there.
            if (!PlayerPrefsGeneric.HasKey(key))
                return defaultValues[axisInversionType];
            
            // Only a stored 1 counts as inverted; any other number reads as false.
            return PlayerPrefsGeneric.GetInt(key) == 1;
        }

        /// <summary>
        /// An inverted axis gives -1 and a normal one gives 1, so callers can multiply their input
        /// by the result.
        /// </summary>
        public int GetCurrentMultiplier(AxisInversionType axisInversionType)
        {
            if (!GetCurrentSetting(axisInversionType))
                return 1;
            
            return -1;
        }

        private string BuildKey(AxisInversionType axisInversionType)
        {
            return BASE_KEY + axisInversionType.ToString().ToLower();
        }
    }
}
