/*
 * Fades the SoundEmitter on this object to silence whenever a loading transition starts. It
 * subscribes to the LoadingScreen singleton in Start and unsubscribes on destroy; the volume is
 * not raised again here.
 */
using Gallenia.SimpleAudioSolution.Emitter;
using Gallenia.SimpleCodePatterns.Singleton;
using Gallenia.SimpleCoroutines;
using UnityEngine;

namespace Gallenia.SimpleUiKit.Core.Loading_Screen
{
    public class VolumeDownOnLoadingStart : MonoBehaviour
    {
        [SerializeField] private float fadeOutDuration;

        private SoundEmitter _soundEmitter;

        private void Start()
        {
            _soundEmitter = GetComponent<SoundEmitter>();
            LoadingScreen.Instance.LoadingHasStarted += OnLoadingHasStarted;
        }

        private void OnDestroy()
        {
            // The singleton may already be destroyed during teardown; the Unity bool check catches
            // that.
            if (!LoadingScreen.Instance)
            {
                return;
            }

            LoadingScreen.Instance.LoadingHasStarted -= OnLoadingHasStarted;
        }

        private void OnLoadingHasStarted()
        {
            // Cancels a running fade so that two lerps don't fight. The new fade starts from the
            // current volume, with quadratic easing.
            StopAllCoroutines();
            StartCoroutine(
                Coroutines.AsynchronousLerpValue(SetVolume, _soundEmitter.GetVolume(), 0f,
                    fadeOutDuration, MappingFunctionType.QuadraticIn));
        }

        private void SetVolume(float volume)
        {
            _soundEmitter.SetVolume(volume);
        }
    }
}
