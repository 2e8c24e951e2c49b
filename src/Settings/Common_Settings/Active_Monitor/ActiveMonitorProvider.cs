/*
 * Fills a settings single-select list with the connected monitors and moves the window when the
 * choice changes. Displays are read once from Screen.GetDisplayLayout into _displays, with their
 * names in _options, and option labels combine name and index. Changes go to the injected
 * ActiveMonitor, which does the move. Every public call except GetId first checks
 * _activeMonitor.ShouldRun and returns an empty string, 0 or nothing when it is false.
 */
using System.Collections.Generic;
using Gallenia.SimpleSaveSystem.Player_Prefs_Wrapper;
using Gallenia.SimpleUiKit.Core.Settings.Interface;
using Gallenia.SimpleUiKit.Core.Settings.Scriptable_Objects;
using UnityEngine;
using Zenject;

namespace Gallenia.SimpleUiKit.Core.Settings.Common_Settings.Active_Monitor
{
    public class ActiveMonitorProvider : MonoBehaviour, ISettingsSingleSelectProvider
    {
        private List<DisplayInfo> _displays;

        private List<string> _options;

        /// <summary>
        /// Must be injected before Start, since Start calls InitializeIfNecessary, which calls into
        /// this field at once.
        /// </summary>
        [Inject]
        private ActiveMonitor _activeMonitor;

        private void Start()
        {
            InitializeIfNecessary();
        }

        public string GetLocalizedOption(int index)
        {
            if (!_activeMonitor.ShouldRun()) return "";
            
            InitializeIfNecessary();

            // An index at or past the display count yields "-" instead of throwing.
            if (_displays.Count <= index) return "-";

            // A display named "Main" at index 1 shows as "Main (1)", so two monitors with the same
            // name can still be told apart.
            return $"{_displays[index].name} ({index})";
        }

        public void OnSelectionChanged(int index)
        {
            if (!_activeMonitor.ShouldRun()) return;
            
            _activeMonitor.SwitchMonitor(index);
        }

        public int GetInitialIndex()
        {
            if (!_activeMonitor.ShouldRun()) return 0;
            
            // Reads the same key ActiveMonitor uses on start, so the menu matches the monitor
            // chosen at launch, and falls back to the first display as it does.
            if (!PlayerPrefsGeneric.HasKey("UnitySelectMonitor")
                || PlayerPrefsGeneric.GetInt("UnitySelectMonitor") >= GetCount()) return 0;
            return PlayerPrefsGeneric.GetInt("UnitySelectMonitor");
        }

        public int GetCount()
        {
            if (!_activeMonitor.ShouldRun()) return 0;
            
            InitializeIfNecessary();
            return _options.Count;
        }

        private void InitializeIfNecessary()
        {
            if (!_activeMonitor.ShouldRun()) return;
            // _options doubles as the initialized flag, so the display layout is read only once.
            if (_options != null) return;

            _displays = new List<DisplayInfo>();
            _options = new List<string>();
            if (Application.isBatchMode) return;

            Screen.GetDisplayLayout(_displays);
            for (int i = 0; i < _displays.Count; i++)
            {
                _options.Add(_displays[i].name);
            }
        }

        public string GetId()
        {
            return SettingsId.ActiveMonitor;
        }
    }
}
