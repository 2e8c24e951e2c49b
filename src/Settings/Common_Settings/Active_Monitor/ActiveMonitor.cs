using System.Collections;
using System.Collections.Generic;
using Gallenia.SimpleSaveSystem.Player_Prefs_Wrapper;
using UnityEngine;

namespace Gallenia.SimpleUiKit.Core.Settings.Common_Settings.Active_Monitor
{
    public class ActiveMonitor : MonoBehaviour
    {
        private List<DisplayInfo> _displays;

        public bool ShouldRun()
        {
            return !(Application.isBatchMode || Application.isMobilePlatform || Application.isConsolePlatform);
        }

        private void Start()
        {
            if (!ShouldRun()) return;
            
            // The layout is read once here; monitors added later are not seen until restart.
            _displays = new List<DisplayInfo>();
            Screen.GetDisplayLayout(_displays);

            // Reads the monitor index kept under the "UnitySelectMonitor" key, defaulting to the
            // first display when none is kept or that monitor is no longer connected.
            var displayId = PlayerPrefsGeneric.HasKey("UnitySelectMonitor")
                            && PlayerPrefsGeneric.GetInt("UnitySelectMonitor") < _displays.Count
                ? PlayerPrefsGeneric.GetInt("UnitySelectMonitor")
                : 0;
            
            SwitchMonitor(displayId);
        }

        public void SwitchMonitor(int index)
        {
            if (!ShouldRun()) return;
            
            StartCoroutine(MoveToDisplay(index));
        }

        private IEnumerator MoveToDisplay(int index)
        {
            if (!ShouldRun()) yield break;
            
            // The index must be within the layout read in Start.
            var displayInfo = _displays[index];

            // Skips the move when already on that display.
            if (Screen.mainWindowDisplayInfo.Equals(displayInfo)) yield break;

            var position = new Vector2Int(0, 0);
            // Windowed modes are centred on the display; exclusive full screen uses the corner.
            if (Screen.fullScreenMode != FullScreenMode.ExclusiveFullScreen)
            {
                position.x += (displayInfo.width - Screen.width) / 2;
                position.y += (displayInfo.height - Screen.height) / 2;
            }

            // Waits for the move to finish before the coroutine ends.
            yield return Screen.MoveMainWindowTo(ref displayInfo, position);
        }
    }
}
