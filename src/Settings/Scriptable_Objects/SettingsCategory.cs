/*
 * Asset describing one settings tab: its localization name key, its items and the platforms on
 * which SettingsDialog hides the whole tab. It feeds the tab dialog through ITabDialogCategory,
 * exposing the item list directly and returning no sprite.
 */
using System.Collections.Generic;
using Gallenia.SimpleUiKit.Core.Tab_Dialog;
using UnityEngine;

namespace Gallenia.SimpleUiKit.Core.Settings.Scriptable_Objects
{
    [CreateAssetMenu(fileName = "Settings Category", menuName = "GALLENIA/Simple UI Kit/Settings Category")]
    public class SettingsCategory : ScriptableObject, ITabDialogCategory
    {
        public string nameKey;
        public List<SettingsItem> settingsItems;
        public List<RuntimePlatform> excludedRuntimePlatforms;

        public IEnumerable<ITabDialogItem> GetTabDialogItems()
        {
            return settingsItems;
        }

        public string GetNameKey()
        {
            return nameKey;
        }

        public Sprite GetSprite()
        {
            return null;
        }
    }
}
