// Engine stand-in: stands in for Unity's Screen with a display device stand-in: two displays of
// different sizes and a resolution list holding the same size at several refresh rates.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum FullScreenMode
    {
        ExclusiveFullScreen = 0,
        FullScreenWindow = 1,
        MaximizedWindow = 2,
        Windowed = 3
    }

    public struct Resolution
    {
        public int width;
        public int height;
        public int refreshRate;
    }

    public struct DisplayInfo
    {
        public string name;
        public int width;
        public int height;
    }

    public static class Screen
    {
        private const string ModeKey = "Screenmanager Fullscreen mode";

        private static readonly DisplayInfo[] Displays =
        {
            new DisplayInfo { name = "Display 1", width = 1920, height = 1080 },
            new DisplayInfo { name = "Display 2", width = 2560, height = 1440 }
        };

        private static int _display;
        private static FullScreenMode? _mode;

        public static Resolution[] resolutions => new[]
        {
            new Resolution { width = 1280, height = 720, refreshRate = 60 },
            new Resolution { width = 1920, height = 1080, refreshRate = 60 },
            new Resolution { width = 1920, height = 1080, refreshRate = 144 },
            new Resolution { width = 2560, height = 1440, refreshRate = 60 },
            new Resolution { width = 2560, height = 1440, refreshRate = 144 }
        };

        /// <summary>
        /// The refresh rate here is always 60, whereas Unity reports the display's actual rate.
        /// </summary>
        public static Resolution currentResolution => new Resolution
            { width = Displays[_display].width, height = Displays[_display].height, refreshRate = 60 };

        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;

        public static FullScreenMode fullScreenMode
        {
            get => _mode ??= PlayerPrefs.HasKey(ModeKey) ? (FullScreenMode) PlayerPrefs.GetInt(ModeKey) : FullScreenMode.FullScreenWindow;
            set
            {
                _mode = value;
                PlayerPrefs.SetInt(ModeKey, (int) value);
                PlayerPrefs.Save();
            }
        }

        public static DisplayInfo mainWindowDisplayInfo => Displays[_display];

        public static void SetResolution(int width, int height, FullScreenMode fullscreenMode)
        {
            // The new size shows at once here; Unity applies the switch only when the current
            // frame ends.
            Screen.width = width;
            Screen.height = height;
            fullScreenMode = fullscreenMode;
        }

        public static void GetDisplayLayout(List<DisplayInfo> displayLayout)
        {
            displayLayout.Clear();
            displayLayout.AddRange(Displays);
        }

        public static AsyncOperation MoveMainWindowTo(ref DisplayInfo display, Vector2Int position)
        {
            _display = System.Array.IndexOf(Displays, display);
            PlayerPrefs.SetInt("UnitySelectMonitor", _display);
            PlayerPrefs.Save();
            Debug.Log($"Window moved to {display.name} at {position.x}, {position.y}");
            // The position is only logged, and the operation is done at once; in Unity the move
            // completes over later frames.
            return new AsyncOperation { isDone = true, progress = 1f };
        }

        /// <summary>Back to the first display in a 1280 x 720 window, as at a new start.</summary>
        internal static void Reset()
        {
            _display = 0;
            _mode = null;
            width = 1280;
            height = 720;
        }
    }
}
