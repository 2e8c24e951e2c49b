/*
 * Menu action that closes the injected menu canvas when executed.
 */
using UnityEngine;
using Zenject;

namespace Gallenia.SimpleUiKit.Core.Menu
{
    public class ContinueMenuAction : MonoBehaviour, IMenuAction
    {
        [Inject] private MenuCanvas _menuCanvas;

        public void Execute()
        {
            _menuCanvas.Close();
        }
    }
}
