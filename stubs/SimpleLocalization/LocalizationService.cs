// Replacement of the maker's Gallenia.SimpleLocalization package, own code written from the kit's calls.
// The table is the kit's localization.csv (key, then one column per language id), copied to the output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Gallenia.SimpleCodePatterns.Singleton;
using Gallenia.SimpleLocalization.Unity.Components;
using Gallenia.SimpleLocalization.Unity.Data;
using Gallenia.SimpleTools.Scriptable_Objects;
using UnityEngine;

namespace Gallenia.SimpleLocalization.Unity.Components
{
    public interface ILocalized
    {
        void OnLanguageHasChanged();
    }
}

namespace Gallenia.SimpleLocalization.Unity.Data
{
    public class SimpleLocalizationConfiguration : ScriptableObject
    {
        /// <summary>The languages offered; each names a column of the table.</summary>
        public List<string> languageIds;
    }

    public class SimpleLocalizationConfigurationProvider
    {
        public SimpleLocalizationConfiguration SimpleLocalizationConfiguration =>
            ScriptableObjectProvider.GetAll<SimpleLocalizationConfiguration>().First();
    }
}

namespace Gallenia.SimpleLocalization.Unity.Core
{
    public class LocalizationService : SingletonMonoBehaviour<LocalizationService>
    {
        private static Dictionary<string, string[]> _table;
        private static string[] _columns;

        private string _currentLanguageId;

        /// <summary>The first configured language until another is chosen.</summary>
        public string CurrentLanguageId => _currentLanguageId ??=
            Singleton<SimpleLocalizationConfigurationProvider>.Instance.SimpleLocalizationConfiguration.languageIds[0];

        /// <summary>The current language's text; the key itself when the table lacks it.</summary>
        public string ResolveLocalizationKey(string key)
        {
            if (_table == null)
            {
                var lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "localization.csv"));
                _columns = lines[0].Split(',');
                _table = lines.Skip(1).Select(l => l.Split(',')).ToDictionary(cells => cells[0]);
            }

            var column = Array.IndexOf(_columns, CurrentLanguageId);
            return _table.TryGetValue(key, out var cells) && column > 0 && column < cells.Length ? cells[column] : key;
        }

        /// <summary>Switches, then tells every active ILocalized component of the loaded scenes.</summary>
        public void ChangeLanguage(string languageId)
        {
            _currentLanguageId = languageId;
            Debug.Log($"Language changed to {languageId}");
            foreach (var localized in FindObjectsOfType<MonoBehaviour>().OfType<ILocalized>())
            {
                localized.OnLanguageHasChanged();
            }
        }
    }
}
