/*
 * Animates a UI Image as an expanding, fading pulse. Each pulse runs two lerps from 0 to 1 over
 * singlePulseDuration. One maps progress through the alphaOverTime curve onto the image alpha. The
 * other pushes the anchors outward by up to anchorDiff from their starting X anchors. With
 * singlePulse off, enabling the component starts an endless loop of pulses; with it on, a pulse
 * runs only when SinglePulse is called. Disabling stops every running coroutine.
 */
namespace Gallenia.SimpleUiKit.Core.Other
{
    using System.Collections;
    using Gallenia.SimpleCoroutines;
    using UnityEngine;
    using UnityEngine.UI;

    public class AttentionCircle : MonoBehaviour
    {
        public bool singlePulse;

        public AnimationCurve alphaOverTime;

        public float singlePulseDuration;

        public MappingFunctionType mappingFunctionTypeForSize;

        private Vector2 _initialAnchors;

        public float anchorDiff;

        private Image _image;

        private RectTransform _rectTransform;

        /// <summary>
        /// Caches the Image, the RectTransform and the starting X anchors once. Pulse and
        /// SinglePulse call it too, because OnEnable, and so Pulse, runs before Start.
        /// </summary>
        private void InitializeIfNecessary()
        {
            if (_image)
            {
                return;
            }

            _image = GetComponent<Image>();
            _rectTransform = GetComponent<RectTransform>();
            _initialAnchors = new Vector2(_rectTransform.anchorMin.x, _rectTransform.anchorMax.x);
        }

        private void Start()
        {
            InitializeIfNecessary();
            SetAlpha(0f);
        }

        private void OnEnable()
        {
            if (singlePulse)
            {
                return;
            }

            StartCoroutine(Pulse());
        }

        private void OnDisable()
        {
            StopAllCoroutines();
        }

        private IEnumerator Pulse()
        {
            InitializeIfNecessary();
            while (true)
            {
                StartCoroutine(Coroutines.AsynchronousLerpValue(SetAlpha, 0f, 1, singlePulseDuration, MappingFunctionType.LINEAR));
                StartCoroutine(Coroutines.AsynchronousLerpValue(SetAnchors, 0f, 1, singlePulseDuration, mappingFunctionTypeForSize));
                // Scaled-time wait of one pulse length, so each new pulse starts as the previous
                // lerps finish.
                yield return new WaitForSeconds(singlePulseDuration);
            }
        }

        public void SinglePulse()
        {
            // Cancels the loop or a pulse still running, so the new pulse restarts from 0 and no
            // two lerps write the same values.
            StopAllCoroutines();
            InitializeIfNecessary();
            StartCoroutine(Coroutines.AsynchronousLerpValue(SetAlpha, 0f, 1, singlePulseDuration, MappingFunctionType.LINEAR));
            StartCoroutine(Coroutines.AsynchronousLerpValue(SetAnchors, 0f, 1, singlePulseDuration, mappingFunctionTypeForSize));
        }

        private void SetAlpha(float lerp)
        {
            Color color = _image.color;
            color.a = alphaOverTime.Evaluate(lerp);
            _image.color = color;
        }

        private void SetAnchors(float lerp)
        {
            // Example: anchors 0.4/0.6, anchorDiff 0.1 and lerp 0.5 give 0.35/0.65. Because
            // Vector2.one is scaled, the Y anchors take these same values.
            float minAnchor = _initialAnchors.x - lerp * anchorDiff;
            float maxAnchor = _initialAnchors.y + lerp * anchorDiff;
            _rectTransform.anchorMin = Vector2.one * minAnchor;
            _rectTransform.anchorMax = Vector2.one * maxAnchor;
        }
    }
}
