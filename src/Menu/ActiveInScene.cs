/*
 * Activates or deactivates its own GameObject depending on whether a named scene is loaded.
 * activeWhenNotLoaded inverts the rule. The state is checked at Start and after each sceneLoaded
 * event, and the subscription persists while the object is inactive, so the object can reactivate
 * itself.
 */
using Gallenia.SimpleUiKit.Core.Loading_Screen;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Gallenia.SimpleUiKit.Core.Menu
{
    public class ActiveInScene : MonoBehaviour
    {
        [SerializeField] private string sceneName;
        [SerializeField] private bool activeWhenNotLoaded;

        private void Start()
        {
            SceneManager.sceneLoaded += OnSceneLoaded;
            UpdateState();
        }

        private void OnDestroy()
        {
            SceneManager.sceneLoaded -= OnSceneLoaded;
        }

        private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            UpdateState();
        }

        private void UpdateState()
        {
            if (!LoadingScreen.Instance)
            {
                return;
            }

            // The handler is on a static event, so it guards against running on a destroyed
            // component.
            if (!this || !gameObject)
            {
                return;
            }

            var isSceneLoaded = LoadingScreen.Instance.GetAllLoadedSceneNames().Contains(sceneName);

            // Example: with activeWhenNotLoaded set and the scene loaded, the object is
            // deactivated.
            if (activeWhenNotLoaded)
            {
                gameObject.SetActive(!isSceneLoaded);
                return;
            }

            gameObject.SetActive(isSceneLoaded);
        }
    }
}
