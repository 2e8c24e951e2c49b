/*
 * Asset that lists the settings categories; SettingsDialog reads the first such asset it finds and
 * filters its categories by platform.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Gallenia.SimpleUiKit.Core.Settings.Scriptable_Objects
{
    [CreateAssetMenu(fileName = "All Settings", menuName = "GALLENIA/Simple UI Kit/All Settings")]
    public class AllSettings : ScriptableObject
    {
        public List<SettingsCategory> settingsCategories;
    }
}
