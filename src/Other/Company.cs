namespace Gallenia.SimpleUiKit.Core.Other
{
    using TMPro;
    using UnityEngine;
    using Gallenia.SimpleCodePatterns.Singleton;
    using Gallenia.SimpleUiKit.Core.Loading_Screen;

    public class Company : MonoBehaviour
    {
        [SerializeField]
        private bool showCopyrightSymbol;

        private void Start()
        {
            TextMeshProUGUI textMeshProUGUI = GetComponent<TextMeshProUGUI>();
            textMeshProUGUI.text = (showCopyrightSymbol ? "© " : "") + Application.companyName;
            LoadingScreen.Instance.LoadingHasStarted += OnLoadingHasStarted;
        }

        private void OnDestroy()
        {
            // Unsubscribes only while the LoadingScreen instance still exists. Unity's bool check
            // is false for destroyed objects too.
            if (!LoadingScreen.Instance)
            {
                return;
            }

            LoadingScreen.Instance.LoadingHasStarted -= OnLoadingHasStarted;
        }

        private void OnLoadingHasStarted()
        {
            gameObject.SetActive(false);
        }
    }
}
