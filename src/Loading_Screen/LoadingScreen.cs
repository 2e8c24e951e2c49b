/*
 * Covers scene transitions with a full-screen overlay. Each public entry point activates the
 * object, freezes game time, raises LoadingHasStarted and restarts the transition coroutine. That
 * coroutine fades the CanvasGroup in, optionally waits on a caller's gate, and then starts all
 * unloads and loads together with scene activation held back. The icon fill follows the slower of
 * elapsed real time and combined load progress. Once both are complete, scenes may activate, and
 * after they finish the overlay fades out, deactivates and restores the time scale. Its own waits
 * use real time because the time scale stays at zero throughout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Gallenia.SimpleCodePatterns.Singleton;
using Gallenia.SimpleCoroutines;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Zenject;

namespace Gallenia.SimpleUiKit.Core.Loading_Screen
{
    /// <summary>
    /// Every fade writes the alpha of this CanvasGroup, and IsHidden reads it.
    /// </summary>
    [RequireComponent(typeof(CanvasGroup))]
    public class LoadingScreen : SingletonMonoBehaviour<LoadingScreen>
    {
        [SerializeField] private Image loadingIcon;

        [SerializeField] private float fadeInDuration = 0.3f;
        [SerializeField] private float fadeOutDuration = 0.5f;
        /// <summary>
        /// Lower bound, in real seconds, for how long the icon takes to fill, even if the scenes
        /// load instantly.
        /// </summary>
        [SerializeField] private float minimumTimeVisible = 2f;

        /// <summary>
        /// Used for loads instead of SceneManager so that dependencyInjection can add bindings to
        /// each newly loaded scene's container.
        /// </summary>
        [Inject] private ZenjectSceneLoader _zenjectSceneLoader;

        private CanvasGroup _canvasGroup;

        /// <summary>
        /// Raised synchronously at each start, before any fading; VolumeDownOnLoadingStart
        /// subscribes to it.
        /// </summary>
        public event LoadingHasStartedEvent LoadingHasStarted;

        public delegate void LoadingHasStartedEvent();

        /// <summary>
        /// Loads singleScene in Single mode, which replaces the loaded scenes, and then adds each
        /// additive scene. A second call mid-transition restarts from the fade-in.
        /// </summary>
        public void FadeInAndLoad(string singleScene, List<string> additiveScenes = null)
        {
            gameObject.SetActive(true);
            // Only FadeOut sets the time scale back to 1.
            Time.timeScale = 0f;
            LoadingHasStarted?.Invoke();

            // Stops a running transition or fade-out so that two coroutines can't write the alpha
            // at once.
            StopAllCoroutines();
            StartCoroutine(FadeInAndUnloadAndLoadAsync(singleScene, additiveScenes));
        }

        /// <summary>
        /// Unloads and additively loads without a Single-mode load. canStartLoading is polled after
        /// the fade-in, and dependencyInjection is passed to every load.
        /// </summary>
        public void FadeInAndUnloadAndLoad(List<string> scenesToUnload, List<string> additiveScenes,
            Func<bool> canStartLoading = null, Action<DiContainer> dependencyInjection = null)
        {
            gameObject.SetActive(true);
            Time.timeScale = 0f;
            LoadingHasStarted?.Invoke();

            StopAllCoroutines();
            StartCoroutine(FadeInAndUnloadAndLoadAsync(null, additiveScenes, scenesToUnload, canStartLoading,
                dependencyInjection));
        }

        /// <summary>
        /// True only when alpha is exactly 0, so it is false during both fades. MenuCanvas.Show
        /// uses it to refuse opening while loading.
        /// </summary>
        public bool IsHidden()
        {
            InitializeIfNecessary();
            return _canvasGroup.alpha == 0f;
        }

        public List<string> GetAllLoadedSceneNames()
        {
            List<string> scenes = new List<string>();
            for (var i = 0; i < SceneManager.sceneCount; i++)
            {
                scenes.Add(SceneManager.GetSceneAt(i).name);
            }

            return scenes;
        }

        public Scene GetLoadedSceneWithName(string sceneName)
        {
            for (var i = 0; i < SceneManager.sceneCount; i++)
            {
                var scene = SceneManager.GetSceneAt(i);
                if (scene.name == sceneName)
                {
                    return scene;
                }
            }

            // Scene is a struct, so a miss yields a default instance with an empty name instead of
            // null.
            return new Scene { name = "" };
        }

        public bool IsSceneLoaded(string sceneName)
        {
            return GetAllLoadedSceneNames().Contains(sceneName);
        }

        public float GetFadeInDuration()
        {
            return fadeInDuration;
        }

        /// <summary>
        /// The overlay starts inactive with an empty icon; the entry points reactivate it.
        /// </summary>
        protected override void Initialize()
        {
            gameObject.SetActive(false);
            loadingIcon.fillAmount = 0f;
        }

        private IEnumerator FadeInAndUnloadAndLoadAsync(
            string singleSceneName = null,
            List<string> sceneNamesToLoadAdditive = null,
            List<string> sceneNamesToUnload = null,
            Func<bool> canStartLoading = null,
            Action<DiContainer> dependencyInjection = null
        )
        {
            // Resets the fill so a restarted transition doesn't show the previous progress.
            loadingIcon.fillAmount = 0f;

            yield return Coroutines.AsynchronousLerpValue(SetAlpha, 0f, 1f, fadeInDuration);
            if (canStartLoading != null)
            {
                // Polled once per frame. A zero time scale doesn't stop frames, so `yield return
                // null` still advances.
                while (!canStartLoading())
                {
                    yield return null;
                }
            }

            yield return LoadScene(singleSceneName, sceneNamesToLoadAdditive, sceneNamesToUnload,
                dependencyInjection);
        }

        private IEnumerator FadeOut()
        {
            // The object deactivates only after alpha reaches 0, and the time scale is restored
            // last.
            yield return Coroutines.AsynchronousLerpValue(SetAlpha, 1f, 0f, fadeOutDuration);
            gameObject.SetActive(false);
            Time.timeScale = 1f;
        }

        private void SetAlpha(float alpha)
        {
            InitializeIfNecessary();

            _canvasGroup.alpha = alpha;
        }

        private void InitializeIfNecessary()
        {
            // Unity's bool check also treats a destroyed CanvasGroup as missing, which triggers a
            // fresh lookup.
            if (_canvasGroup)
            {
                return;
            }

            _canvasGroup = GetComponent<CanvasGroup>();
        }

        /// <summary>
        /// Starts every operation, waits for the icon to fill, allows activation, waits until all
        /// operations are done, and then fades out.
        /// </summary>
        private IEnumerator LoadScene(string sceneNameToLoadAsSingle = null,
            List<string> sceneNamesToLoadAdditive = null,
            List<string> sceneNamesToUnload = null, Action<DiContainer> dependencyInjection = null)
        {
            var asyncOperations =
                StartUnloadingAndLoadingScenes(sceneNameToLoadAsSingle, sceneNamesToLoadAdditive, sceneNamesToUnload,
                    dependencyInjection);
            yield return WaitForLoadingAndUpdateIcon(asyncOperations);

            // The icon is full at this point; this adds a fixed 0.3 s of real time before scenes
            // activate.
            yield return new WaitForSecondsRealtime(0.3f);

            // Lifting the hold lets each operation go past 0.9 and complete.
            foreach (var asyncOperation in asyncOperations)
            {
                asyncOperation.allowSceneActivation = true;
            }

            // Checked every 10 ms of real time; `All` is true at once for an empty list.
            while (!asyncOperations.All(a => a.isDone))
            {
                yield return new WaitForSecondsRealtime(0.01f);
            }

            // Started as a separate coroutine rather than yielded, so a later StopAllCoroutines
            // also cancels the fade-out.
            StartCoroutine(FadeOut());
        }

        /// <summary>
        /// Order of operations: unloads first, then the Single-mode load, then the additive loads.
        /// </summary>
        private List<AsyncOperation> StartUnloadingAndLoadingScenes(string sceneNameToLoadAsSingle = null,
            List<string> sceneNamesToLoadAdditive = null,
            List<string> sceneNamesToUnload = null, Action<DiContainer> dependencyInjection = null)
        {
            var asyncOperations = new List<AsyncOperation>();

            if (sceneNamesToUnload != null)
            {
                foreach (var sceneToUnload in sceneNamesToUnload)
                {
                    asyncOperations.Add(SceneManager.UnloadSceneAsync(sceneToUnload));
                }
            }

            if (sceneNameToLoadAsSingle != null)
            {
                asyncOperations.Add(_zenjectSceneLoader.LoadSceneAsync(sceneNameToLoadAsSingle, LoadSceneMode.Single,
                    dependencyInjection));
            }

            if (sceneNamesToLoadAdditive != null)
            {
                foreach (var sceneToLoadAdditive in sceneNamesToLoadAdditive)
                {
                    asyncOperations.Add(_zenjectSceneLoader.LoadSceneAsync(sceneToLoadAdditive,
                        LoadSceneMode.Additive, dependencyInjection));
                }
            }

            // Held at 0.9 until LoadScene allows activation once the icon is full.
            asyncOperations.ForEach(a => a.allowSceneActivation = false);
            return asyncOperations;
        }

        /// <summary>
        /// A load held with allowSceneActivation false stops at 0.9, so loading is complete when
        /// the sum reaches 0.9 times the count. Example with two operations at 0.9 and 0.45 and one
        /// second elapsed of minimumTimeVisible 2: loading is 1.35/1.8 = 0.75 and time is 0.5, so
        /// the fill is 0.5. With no operations, the loop ends once minimumTimeVisible has passed.
        /// </summary>
        private IEnumerator WaitForLoadingAndUpdateIcon(List<AsyncOperation> asyncOperations)
        {
            var startTime = Time.realtimeSinceStartup;
            float progress;
            do
            {
                progress = asyncOperations.Sum(a => a.progress);

                var timeProgress = Mathf.Clamp01((Time.realtimeSinceStartup - startTime) / minimumTimeVisible);
                var loadingProgress = progress / (0.9f * asyncOperations.Count);
                loadingIcon.fillAmount = Mathf.Min(timeProgress, loadingProgress);

                yield return new WaitForSecondsRealtime(0.01f);
            } while (Time.realtimeSinceStartup - startTime < minimumTimeVisible ||
                     progress < 0.9f * asyncOperations.Count);

            // The last sample was taken before the final wait and may be below 1, so the fill is
            // snapped to full.
            loadingIcon.fillAmount = 1f;
        }
    }
}
