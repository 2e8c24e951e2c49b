using System.Collections;
using Gallenia.SimpleAudioSolution.Access;
using Gallenia.SimpleCoroutines;
using UnityEngine;

namespace Gallenia.SimpleUiKit.Core.Simple_UI_Element
{
    /// <summary>
    /// Panel that fades and slides in from, or out to, the left or right, timed by its configuration;
    /// its CanvasGroup alpha is what shows. Animations run on unscaled time, so they also run while time
    /// is paused.
    /// </summary>
    [RequireComponent(typeof(CanvasGroup))]
    public class SimpleUiElement : MonoBehaviour
    {
        [SerializeField] private SimpleUiElementConfiguration configuration;

        private CanvasGroup _canvasGroup;
        private RectTransform _rectTransform;
        private Vector2 _restAnchorMin;
        private Vector2 _restAnchorMax;
        private Vector2 _restPosition;
        private bool _isAnimating;
        private bool _isFading;

        private void InitializeIfNecessary()
        {
            if (_canvasGroup)
            {
                return;
            }

            // The place the scene left the element in is its rest place, which every fade ends on.
            _canvasGroup = GetComponent<CanvasGroup>();
            _rectTransform = GetComponent<RectTransform>();
            _restAnchorMin = _rectTransform.anchorMin;
            _restAnchorMax = _rectTransform.anchorMax;
            _restPosition = _rectTransform.anchoredPosition;
        }

        private void Start()
        {
            InitializeIfNecessary();
            OnStart();
        }

        protected virtual void OnStart()
        {
        }

        public void FadeInFromLeft()
        {
            Animate(true, -1f);
        }

        public void FadeInFromRight()
        {
            Animate(true, 1f);
        }

        public void FadeOutToLeft()
        {
            Animate(false, -1f);
        }

        public void FadeOutToRight()
        {
            Animate(false, 1f);
        }

        /// <summary>
        /// Stops a running fade and leaves the element hidden at its rest place.
        /// </summary>
        public void HideImmediate()
        {
            InitializeIfNecessary();
            StopAnimation();
            SetOffset(0f);
            _rectTransform.localScale = Vector3.one;
            _canvasGroup.alpha = 0f;
        }

        /// <summary>
        /// Both states are false while a fade runs, so input gated on them waits for the animation.
        /// </summary>
        public bool IsHidden()
        {
            InitializeIfNecessary();
            return !_isAnimating && _canvasGroup.alpha == 0f;
        }

        public bool IsCompletelyVisible()
        {
            InitializeIfNecessary();
            return !_isAnimating && _canvasGroup.alpha == 1f;
        }

        /// <summary>
        /// The appear delay plus the longer of slide with bounce and the later fade; for example a 0.1 s
        /// delay, 0.3 s slide, 0.1 s bounce and a 0.2 s fade starting at 0.1 s give 0.5 s.
        /// </summary>
        public float GetTotalAnimationTime()
        {
            var fadeEnd = Mathf.Max(configuration.fadeStartOnFadeIn, configuration.fadeStartOnFadeOut) +
                          configuration.fadeDuration;
            return configuration.appearDelay +
                   Mathf.Max(configuration.slideTime + configuration.bounceTime, fadeEnd);
        }

        private void Animate(bool fadeIn, float side)
        {
            InitializeIfNecessary();
            StopAnimation();
            StartCoroutine(AnimateSlideAndBounce(fadeIn, side));
        }

        private void StopAnimation()
        {
            StopAllCoroutines();
            _isAnimating = false;
            _isFading = false;
        }

        /// <summary>
        /// Slides from the given side (-1 left, 1 right) to the rest place, or from it to that side, then
        /// bounces on in the direction of travel; alpha and scale run alongside.
        /// </summary>
        private IEnumerator AnimateSlideAndBounce(bool fadeIn, float side)
        {
            _isAnimating = true;
            var outside = side * configuration.slideRange;
            SetOffset(fadeIn ? outside : 0f);
            if (fadeIn)
            {
                _canvasGroup.alpha = 0f;
            }

            StartCoroutine(Fade(fadeIn));
            StartCoroutine(Coroutines.AsynchronousLerpValue(SetScale, 0f, 1f, GetTotalAnimationTime()));
            yield return new WaitForSecondsRealtime(configuration.appearDelay);

            var soundKey = fadeIn ? configuration.fadeInSoundEventKey : configuration.fadeOutSoundEventKey;
            if (!string.IsNullOrWhiteSpace(soundKey))
            {
                SoundAccess.GetInstance().PlayOneShot2D(soundKey);
            }

            var end = fadeIn ? 0f : outside;
            yield return Coroutines.AsynchronousLerpValue(SetOffset, fadeIn ? outside : 0f, end,
                configuration.slideTime, configuration.mappingFunctionTypeSlide);
            var travel = fadeIn ? -side : side;
            yield return Coroutines.AsynchronousLerpValue(
                bounce => SetOffset(end + travel * configuration.bounceRange * Mathf.Sin(bounce * Mathf.PI)), 0f, 1f,
                configuration.bounceTime, configuration.mappingFunctionTypeBounce);

            while (_isFading)
            {
                yield return null;
            }

            SetOffset(0f);
            if (!fadeIn)
            {
                _rectTransform.localScale = Vector3.one;
            }

            _isAnimating = false;
        }

        private IEnumerator Fade(bool fadeIn)
        {
            _isFading = true;
            var fadeStart = fadeIn ? configuration.fadeStartOnFadeIn : configuration.fadeStartOnFadeOut;
            yield return new WaitForSecondsRealtime(configuration.appearDelay + fadeStart);
            yield return Coroutines.AsynchronousLerpValue(SetAlpha, fadeIn ? 0f : _canvasGroup.alpha, fadeIn ? 1f : 0f,
                configuration.fadeDuration, configuration.mappingFunctionTypeFade);
            _isFading = false;
        }

        private void SetAlpha(float alpha)
        {
            _canvasGroup.alpha = alpha;
        }

        private void SetScale(float progress)
        {
            _rectTransform.localScale = Vector3.one * configuration.sizeOverTime.Evaluate(progress);
        }

        /// <summary>
        /// Moves the element by a share of its own size: its anchors, or its position when the
        /// configuration says so.
        /// </summary>
        private void SetOffset(float shareOfSize)
        {
            if (configuration.usePositionInsteadOfAnchors)
            {
                _rectTransform.anchoredPosition =
                    _restPosition + new Vector2(shareOfSize * _rectTransform.rect.width, 0f);
                return;
            }

            var shift = new Vector2(shareOfSize * (_restAnchorMax.x - _restAnchorMin.x), 0f);
            _rectTransform.anchorMin = _restAnchorMin + shift;
            _rectTransform.anchorMax = _restAnchorMax + shift;
        }
    }
}
