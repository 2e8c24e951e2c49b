/*
 * Supplies a single-select setting: the option count, the localized text for each index, the
 * starting index, an id and a change callback.
 */
namespace Gallenia.SimpleUiKit.Core.Settings.Interface
{
    public interface ISettingsSingleSelectProvider
    {
        string GetLocalizedOption(int index);
        void OnSelectionChanged(int index);
        int GetInitialIndex();
        int GetCount();
        string GetId();
    }
}
