/*
 * Turns the resolution list from ActiveResolution into labels for a settings single-select and
 * sends the chosen index back to it. Labels are built once, in the same order as
 * ActiveResolution's cached list, so an option index is also the index SwitchResolution expects.
 * The initial index comes from ActiveResolution.IndexOfCurrent. Every call except GetId returns an
 * empty string, 0 or nothing when ShouldRun is false.
 */
using System.Collections.Generic;
using Gallenia.SimpleUiKit.Core.Settings.Interface;
using Gallenia.SimpleUiKit.Core.Settings.Scriptable_Objects;
using UnityEngine;
using Zenject;

namespace Gallenia.SimpleUiKit.Core.Settings.Common_Settings.Active_Resolution
{
    public class ActiveResolutionProvider : MonoBehaviour, ISettingsSingleSelectProvider
    {
        private List<Resolution> _resolutions;

        private List<string> _options;

        [Inject]
        private ActiveResolution _activeResolution;

        private void Start()
        {
            InitializeIfNecessary();
        }

        public string GetLocalizedOption(int index)
        {
            if (!_activeResolution.ShouldRun()) return "";
            
            InitializeIfNecessary();

            // An index at or past the resolution count yields "-" instead of throwing.
            if (_resolutions.Count <= index) return "-";

            return _options[index] ?? "";
        }

        public void OnSelectionChanged(int index)
        {
            if (!_activeResolution.ShouldRun()) return;

            _activeResolution.SwitchResolution(index);
        }

        public int GetInitialIndex()
        {
            if (!_activeResolution.ShouldRun()) return 0;
            
            return _activeResolution.IndexOfCurrent();
        }

        public int GetCount()
        {
            if (!_activeResolution.ShouldRun()) return 0;
            
            InitializeIfNecessary();
            return _options.Count;
        }

        private void InitializeIfNecessary()
        {
            if (!_activeResolution.ShouldRun()) return;
            // _options serves as the initialized flag, so the labels are built only once.
            if (_options != null) return;

            _resolutions = _activeResolution.GetResolutions();
            _options = new List<string>();
            foreach (var resolution in _resolutions)
            {
                // A 1920 by 1080 entry is labelled "1920 x 1080".
                _options.Add($"{resolution.width} x {resolution.height}");
            }
        }

        public string GetId()
        {
            return SettingsId.ActiveResolution;
        }
    }
}
