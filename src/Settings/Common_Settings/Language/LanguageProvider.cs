/*
 * Lists the configured languages in a settings single-select and switches the active language.
 * Both the order and the count come from languageIds in the localization configuration singleton,
 * so an option index is an index into that list. Nothing is cached: every call reads the
 * singletons again. Option labels are themselves localization keys, so they follow the language in
 * use when they are resolved.
 */
using Gallenia.SimpleCodePatterns.Singleton;
using Gallenia.SimpleLocalization.Unity.Core;
using Gallenia.SimpleLocalization.Unity.Data;
using Gallenia.SimpleUiKit.Core.Settings.Interface;
using Gallenia.SimpleUiKit.Core.Settings.Scriptable_Objects;
using UnityEngine;

namespace Gallenia.SimpleUiKit.Core.Settings.Common_Settings.Language
{
    public class LanguageProvider : MonoBehaviour, ISettingsSingleSelectProvider
    {
        public string GetLocalizedOption(int index)
        {
            // The label key is "language." plus the lower-cased id, so an id that prints as "En"
            // resolves "language.en".
            var idForIndex = Singleton<SimpleLocalizationConfigurationProvider>.Instance.SimpleLocalizationConfiguration
                .languageIds[index];
            return SingletonMonoBehaviour<LocalizationService>.Instance
                .ResolveLocalizationKey($"language.{idForIndex.ToString().ToLower()}");
        }

        public void OnSelectionChanged(int index)
        {
            var languageId = Singleton<SimpleLocalizationConfigurationProvider>.Instance.SimpleLocalizationConfiguration
                .languageIds[index];
            SingletonMonoBehaviour<LocalizationService>.Instance.ChangeLanguage(languageId);
        }

        /// <summary>
        /// List.IndexOf returns -1 when the current language is not in the configured list.
        /// </summary>
        public int GetInitialIndex()
        {
            return Singleton<SimpleLocalizationConfigurationProvider>.Instance.SimpleLocalizationConfiguration
                .languageIds
                .IndexOf(SingletonMonoBehaviour<LocalizationService>.Instance.CurrentLanguageId);
        }

        public int GetCount()
        {
            return Singleton<SimpleLocalizationConfigurationProvider>.Instance.SimpleLocalizationConfiguration
                .languageIds
                .Count;
        }

        public string GetId()
        {
            return SettingsId.Language;
        }
    }
}
