/*
 * Public entry for opening the menu canvas. It does nothing unless the canvas is fully hidden.
 */
using UnityEngine;
using Zenject;

namespace Gallenia.SimpleUiKit.Core.Menu.Transition
{
    public class OpenMenuCanvas : MonoBehaviour
    {
        [Inject] private MenuCanvas _menuCanvas;

        public void Open()
        {
            if (!_menuCanvas.IsHidden())
            {
                return;
            }

            _menuCanvas.Show();
        }
    }
}
