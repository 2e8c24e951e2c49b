/*
 * Backs an on/off setting with an id, its starting state and a change callback.
 */
namespace Gallenia.SimpleUiKit.Core.Settings.Interface
{
    public interface ISettingsToggleProvider
    {
        void OnSelectionChanged(bool value);
        bool GetInitialState();
        string GetId();
    }
}
