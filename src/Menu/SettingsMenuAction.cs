/*
 * Menu action that swaps the main menu for the settings dialog: the menu slides out left while the
 * dialog is shown.
 */
using Gallenia.SimpleUiKit.Core.Settings.Visual_Elements;
using UnityEngine;
using Zenject;

namespace Gallenia.SimpleUiKit.Core.Menu
{
    public class SettingsMenuAction : MonoBehaviour, IMenuAction
    {
        [Inject] private SettingsDialog _settingsDialog;
        [Inject] private Menu _menu;

        public void Execute()
        {
            _menu.FadeOutToLeft();
            _settingsDialog.Show();
        }
    }
}
