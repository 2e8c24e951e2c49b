/*
 * Offers a fixed list of two screen modes for a settings row, reports which one is stored in
 * PlayerPrefs as an index into that list and applies a chosen index to the screen. The list order
 * is what ties these together: index 0 is a borderless full-screen window and index 1 is windowed,
 * and both IndexOfCurrent and SwitchScreenMode depend on that order.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Gallenia.SimpleUiKit.Core.Settings.Common_Settings.Screen_Mode
{
    public class ScreenMode : MonoBehaviour
    {
        /// <summary>
        /// The order here defines the indexes that IndexOfCurrent returns and SwitchScreenMode
        /// accepts, so reordering it changes what each index means.
        /// </summary>
        private static readonly FullScreenMode[] FullScreenModes =
        {
            FullScreenMode.FullScreenWindow,
            FullScreenMode.Windowed
        };

        private List<FullScreenMode> _fullScreenModes;

        private void Start()
        {
            InitializeIfNecessary();
        }

        /// <summary>
        /// Builds the list on demand when this is called before Start has run.
        /// </summary>
        public List<FullScreenMode> Get()
        {
            if (_fullScreenModes == null)
            {
                InitializeIfNecessary();
            }

            return _fullScreenModes;
        }

        private void InitializeIfNecessary()
        {
            _fullScreenModes = FullScreenModes.ToList();
        }

        public int IndexOfCurrent()
        {
            // With nothing stored under this key, the first entry (full-screen window) is
            // reported.
            if (!PlayerPrefs.HasKey("Screenmanager Fullscreen mode"))
            {
                return 0;
            }

            return MapScreenMode();
        }

        private int MapScreenMode()
        {
            // A stored Windowed value is mapped to index 1; any other value maps to index 0.
            return PlayerPrefs.GetInt("Screenmanager Fullscreen mode") == (int) FullScreenMode.Windowed ? 1 : 0;
        }

        public void SwitchScreenMode(int index)
        {
            var value = _fullScreenModes[index];

            // Returns early when the chosen mode is already active, so choosing the current mode
            // again does not resize the window.
            if (Screen.fullScreenMode == value)
            {
                return;
            }

            // Windowed mode keeps the current resolution, while full-screen window is applied at
            // the main display's own size; for example, a 2560x1440 display leads to
            // SetResolution(2560, 1440, FullScreenWindow).
            if (value == FullScreenMode.Windowed)
            {
                Screen.fullScreenMode = value;
            }
            else
            {
                var monitorResolution = Screen.mainWindowDisplayInfo;
                Screen.SetResolution(monitorResolution.width, monitorResolution.height, value);
            }
        }
    }
}
