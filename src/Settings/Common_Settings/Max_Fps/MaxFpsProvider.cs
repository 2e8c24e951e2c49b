/*
 * Passes settings single-select calls straight to MaxFps, so option indices are the same as MaxFps
 * list indices.
 */
using Gallenia.SimpleUiKit.Core.Settings.Interface;
using UnityEngine;
using Zenject;

namespace Gallenia.SimpleUiKit.Core.Settings.Common_Settings.Max_Fps
{
    public class MaxFpsProvider : MonoBehaviour, ISettingsSingleSelectProvider
    {
        [Inject]
        private MaxFps _maxFps;

        public string GetLocalizedOption(int index)
        {
            return _maxFps.GetName(index);
        }

        public void OnSelectionChanged(int index)
        {
            _maxFps.Change(index);
        }

        public int GetInitialIndex()
        {
            return _maxFps.GetCurrentIndex();
        }

        public int GetCount()
        {
            return _maxFps.GetCount();
        }

        public string GetId()
        {
            // This literal matches the PlayerPrefs key in MaxFps but is written separately.
            return "max-fps";
        }
    }
}
