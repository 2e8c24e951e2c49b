/*
 * Asset for one settings row. Its id selects the provider that supplies and receives values,
 * settingsType selects which control the row entry shows, and rows excluded for the running
 * platform are skipped when the list is built.
 */
using System.Collections.Generic;
using Gallenia.SimpleUiKit.Core.Tab_Dialog;
using UnityEngine;

namespace Gallenia.SimpleUiKit.Core.Settings.Scriptable_Objects
{
    [CreateAssetMenu(fileName = "Settings Item", menuName = "GALLENIA/Simple UI Kit/Settings Item")]
    public class SettingsItem : ScriptableObject, ITabDialogItem
    {
        public string id;
        public SettingsType settingsType;
        public string nameKey;
        public List<RuntimePlatform> excludedRuntimePlatforms;
        
        public string GetNameKey()
        {
            return nameKey;
        }

        public Sprite GetSprite()
        {
            return null;
        }

        public bool IsLocked()
        {
            return false;
        }
    }
}
