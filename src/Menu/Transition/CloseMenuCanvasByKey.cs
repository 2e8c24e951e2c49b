/*
 * Closes the menu canvas on Menu or Back. It acts only while both the canvas and the main menu are
 * fully visible, so Back with the settings dialog open is handled by CloseSettingsDialog instead.
 */
using Gallenia.SimpleInput;
using Gallenia.SimpleUiKit.Core.Input;
using UnityEngine;
using Zenject;

namespace Gallenia.SimpleUiKit.Core.Menu.Transition
{
    public class CloseMenuCanvasByKey : MonoBehaviour
    {
        [Inject] private MenuCanvas _menuCanvas;
        [Inject] private Menu _menu;
        [Inject] private InputService _inputService;

        private void Update()
        {
            if (!_menuCanvas.IsCompletelyVisible() || !_menu.IsCompletelyVisible())
            {
                return;
            }

            if (_inputService.GetButtonDown(InputActions.Menu) || _inputService.GetButtonDown(InputActions.Back))
            {
                _menuCanvas.Close();
            }
        }
    }
}
