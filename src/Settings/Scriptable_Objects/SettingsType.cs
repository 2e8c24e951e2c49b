/*
 * Kinds of settings entry: toggle, single-select or slider. None is first, so it is the default
 * value.
 */
namespace Gallenia.SimpleUiKit.Core.Settings.Scriptable_Objects
{
    public enum SettingsType
    {
        None,
        Toggle,
        SingleSelect,
        Slider
    }
}
