/*
 * Returns from the settings dialog to the main menu, the reverse of SettingsMenuAction: the dialog
 * slides out right while the menu slides back in from the left. Update triggers this on Back while
 * the dialog is fully visible, and Close is public for direct calls.
 */
using Gallenia.SimpleInput;
using Gallenia.SimpleUiKit.Core.Input;
using Gallenia.SimpleUiKit.Core.Settings.Visual_Elements;
using UnityEngine;
using Zenject;

namespace Gallenia.SimpleUiKit.Core.Menu.Transition
{
    public class CloseSettingsDialog : MonoBehaviour
    {
        [Inject] private SettingsDialog _settingsDialog;
        [Inject] private Menu _menu;
        [Inject] private InputService _inputService;


        private void Update()
        {
            if (!_settingsDialog.IsCompletelyVisible())
            {
                return;
            }

            if (_inputService.GetButtonDown(InputActions.Back))
            {
                Close();
            }
        }

        public void Close()
        {
            _settingsDialog.FadeOutToRight();
            _menu.FadeInFromLeft();
        }
    }
}
