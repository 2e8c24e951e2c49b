/*
 * Supplies the list of window resolutions and applies and remembers the chosen one. Entries from
 * Screen.resolutions that differ only by refresh rate are merged into one width and height pair,
 * and the list is sorted largest first. Start restores the saved size, or the current one when
 * none is saved. SwitchResolution stores width and height under two PlayerPrefs keys and resizes
 * with the current full screen mode. All public calls do nothing or return empty or -1 on batch,
 * mobile and console platforms.
 */
using System.Collections.Generic;
using System.Linq;
using Gallenia.SimpleSaveSystem.Player_Prefs_Wrapper;
using UnityEngine;

namespace Gallenia.SimpleUiKit.Core.Settings.Common_Settings.Active_Resolution
{
    public class ActiveResolution : MonoBehaviour
    {
        private List<Resolution> _resolutions;

        /// <summary>
        /// Combined with " Height" and " Width", this gives the keys "PK Resolution Height" and "PK
        /// Resolution Width".
        /// </summary>
        private const string PK_RESOLUTION_PREFIX = "PK Resolution";

        public bool ShouldRun()
        {
            return !(Application.isBatchMode || Application.isMobilePlatform || Application.isConsolePlatform);
        }

        private void Start()
        {
            if (!ShouldRun()) return;
            // Must run before IndexOfCurrent and SwitchResolution, which both read _resolutions.
            InitializeIfNecessary();
            SwitchResolution(IndexOfCurrent());
        }

        /// <summary>
        /// Returns the cached list itself, so indices used by ActiveResolutionProvider match those
        /// SwitchResolution reads.
        /// </summary>
        public List<Resolution> GetResolutions()
        {
            if (!ShouldRun()) return new List<Resolution>();
            
            if (_resolutions == null)
                InitializeIfNecessary();
            return _resolutions;
        }

        private void InitializeIfNecessary()
        {
            if (!ShouldRun()) return;

            _resolutions = Screen.resolutions.ToList();
            // The new Resolution sets only width and height, so 1920x1080 at 60 Hz and at 144 Hz
            // become a single entry with a default refresh rate.
            _resolutions = _resolutions
                .GroupBy(r => new {r.height, r.width})
                .Select(r => new Resolution
                {
                    width = r.Key.width,
                    height = r.Key.height,
                }).ToList();
            Sort();
        }

        private void Sort()
        {
            // Wider comes first, and for equal width taller comes first. For example 1280x720,
            // 1920x1080 and 1920x1200 sort to 1920x1200, 1920x1080, 1280x720.
            _resolutions.Sort((x, y) =>
            {
                if (x.width == y.width)
                    return y.height.CompareTo(x.height);

                return x.width > y.width ? -1 : 1;
            });
        }

        public int IndexOfCurrent()
        {
            if (!ShouldRun()) return -1;
            
            var height = Screen.currentResolution.height;
            var width = Screen.currentResolution.width;
            // The saved size replaces the current one only when both keys exist.
            if (PlayerPrefsGeneric.HasKey(PK_RESOLUTION_PREFIX + " Height") &&
                PlayerPrefsGeneric.HasKey(PK_RESOLUTION_PREFIX + " Width"))
            {
                height = PlayerPrefsGeneric.GetInt(PK_RESOLUTION_PREFIX + " Height");
                width = PlayerPrefsGeneric.GetInt(PK_RESOLUTION_PREFIX + " Width");
            }

            var matches = _resolutions.Where(r => r.height == height && r.width == width).ToList();
            // When no entry matches, index 0 is returned, which is the largest resolution.
            return matches.Count > 0 ? _resolutions.IndexOf(matches[0]) : 0;
        }

        public void SwitchResolution(int index)
        {
            if (!ShouldRun()) return;

            var resolution = _resolutions[index];
            // Returning early here also skips saving, so the stored keys change only when the size
            // really changes.
            if (Screen.width == resolution.width &&
                Screen.height == resolution.height) return;

            PlayerPrefsGeneric.SetInt(PK_RESOLUTION_PREFIX + " Height", resolution.height);
            PlayerPrefsGeneric.SetInt(PK_RESOLUTION_PREFIX + " Width", resolution.width);
            
            Screen.SetResolution(resolution.width, resolution.height, Screen.fullScreenMode);
        }
    }
}
