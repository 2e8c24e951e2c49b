/*
 * Opens the menu canvas on Menu only when it is fully hidden, so a press mid-fade is ignored. Show
 * itself also refuses during loading.
 */
using Gallenia.SimpleInput;
using Gallenia.SimpleUiKit.Core.Input;
using UnityEngine;
using Zenject;

namespace Gallenia.SimpleUiKit.Core.Menu.Transition
{
    public class OpenMenuCanvasByKey : MonoBehaviour
    {
        [Inject] private MenuCanvas _menuCanvas;
        [Inject] private InputService _inputService;

        private void Update()
        {
            if (!_menuCanvas.IsHidden())
            {
                return;
            }

            if (_inputService.GetButtonDown(InputActions.Menu))
            {
                _menuCanvas.Show();
            }
        }
    }
}
