/*
 * Id strings shared by SettingsItem assets and setting providers, so that each row can find its
 * provider by matching the id.
 */
namespace Gallenia.SimpleUiKit.Core.Settings.Scriptable_Objects
{
    public abstract class SettingsId
    {
        public const string Language = "language";
        public const string ActiveMonitor = "active-monitor";
        public const string ActiveResolution = "active-resolution";
        public const string ScreenMode = "screen-mode";
    }
}
