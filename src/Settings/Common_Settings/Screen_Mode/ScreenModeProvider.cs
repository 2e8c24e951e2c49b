/*
 * Offers screen modes in a settings single-select. On first use it takes the mode list from the
 * injected ScreenMode and builds two fixed localization keys as labels. Labels are resolved
 * through LocalizationService on each call. Selection and initial index are passed straight to
 * ScreenMode, so option indices must follow that component's ordering.
 */
using System.Collections.Generic;
using Gallenia.SimpleCodePatterns.Singleton;
using Gallenia.SimpleLocalization.Unity.Core;
using Gallenia.SimpleUiKit.Core.Settings.Interface;
using Gallenia.SimpleUiKit.Core.Settings.Scriptable_Objects;
using UnityEngine;
using Zenject;

namespace Gallenia.SimpleUiKit.Core.Settings.Common_Settings.Screen_Mode
{
    public class ScreenModeProvider : MonoBehaviour, ISettingsSingleSelectProvider
    {
        private List<FullScreenMode> _fullScreenModes;

        private List<string> _options;

        [Inject]
        private ScreenMode _screenMode;

        private void Start()
        {
            InitializeIfNecessary();
        }

        public string GetLocalizedOption(int index)
        {
            InitializeIfNecessary();

            // The bound is the mode list from ScreenMode, so if it holds fewer than two modes, the
            // missing label shows "-".
            if (_fullScreenModes.Count <= index) return "-";

            return SingletonMonoBehaviour<LocalizationService>.Instance
                .ResolveLocalizationKey(_options[index]);
        }

        public void OnSelectionChanged(int index)
        {
            _screenMode.SwitchScreenMode(index);
        }

        public int GetInitialIndex()
        {
            return _screenMode.IndexOfCurrent();
        }

        public int GetCount()
        {
            InitializeIfNecessary();
            // The count comes from the two fixed keys, not from the mode list, so it is always 2.
            return _options.Count;
        }

        public string GetId()
        {
            return SettingsId.ScreenMode;
        }

        private void InitializeIfNecessary()
        {
            // _options serves as the initialized flag, so ScreenMode.Get is called only once.
            if (_options != null) return;
            _fullScreenModes = _screenMode.Get();
            _options = new List<string>
            {
                "screen-mode.full-screen",
                "screen-mode.window"
            };
        }
    }
}
