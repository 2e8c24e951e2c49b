/*
 * Backs a slider setting. It is initialized with its SettingsItem, reports the starting value,
 * formats the displayed text and receives value changes.
 */
using Gallenia.SimpleUiKit.Core.Settings.Scriptable_Objects;

namespace Gallenia.SimpleUiKit.Core.Settings.Interface
{
    public interface ISettingsSliderProvider
    {
        void Initialize(SettingsItem settingsItem);
        void OnValueChanged(float value);
        /// <summary>
        /// The starting value is expressed as a position between 0 and 1.
        /// </summary>
        float GetInitialValueBetween0And1();
        string FormatText(float value);
        string GetId();
    }
}
