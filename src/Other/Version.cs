/*
 * Shows Application.version in the attached TextMeshProUGUI. Its GameObject is deactivated when
 * LoadingScreen raises LoadingHasStarted. It subscribes in Start and unsubscribes in OnDestroy
 * while the singleton still exists.
 */
namespace Gallenia.SimpleUiKit.Core.Other
{
    using TMPro;
    using UnityEngine;
    using Gallenia.SimpleCodePatterns.Singleton;
    using Gallenia.SimpleUiKit.Core.Loading_Screen;

    public class Version : MonoBehaviour
    {
        private void Start()
        {
            TextMeshProUGUI textMeshProUGUI = GetComponent<TextMeshProUGUI>();
            textMeshProUGUI.text = Application.version;
            LoadingScreen.Instance.LoadingHasStarted += OnLoadingHasStarted;
        }

        private void OnDestroy()
        {
            if (!LoadingScreen.Instance)
            {
                return;
            }

            LoadingScreen.Instance.LoadingHasStarted -= OnLoadingHasStarted;
        }

        private void OnLoadingHasStarted()
        {
            // Only deactivates; the handler stays subscribed until OnDestroy.
            gameObject.SetActive(false);
        }
    }
}
