/*
 * Menu action that quits the application; this has no effect in the Editor.
 */
using UnityEngine;

namespace Gallenia.SimpleUiKit.Core.Menu
{
    public class QuitMenuAction : MonoBehaviour, IMenuAction
    {
        public void Execute()
        {
            Application.Quit();
        }
    }
}
