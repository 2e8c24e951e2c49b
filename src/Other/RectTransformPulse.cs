/*
 * While enabled, scales a RectTransform uniformly in a cosine wave around its initial X scale.
 * Each OnEnable restarts the wave from its start phase.
 */
namespace Gallenia.SimpleUiKit.Core.Other
{
    using System.Collections;
    using UnityEngine;

    public class RectTransformPulse : MonoBehaviour
    {
        [SerializeField]
        private float amplitude = 0.05f;

        [SerializeField]
        private float speed = 2f;

        [SerializeField]
        private float shift;

        private RectTransform _rectTransform;
        private float _initialScale;

        private void InitializeIfNecessary()
        {
            if (_rectTransform)
            {
                return;
            }

            _rectTransform = GetComponent<RectTransform>();
            // Only the X scale is captured. The pulse writes the same value to all three axes.
            _initialScale = _rectTransform.localScale.x;
        }

        private void OnEnable()
        {
            InitializeIfNecessary();
            StartCoroutine(Pulse());
        }

        private IEnumerator Pulse()
        {
            float startTime = Time.time;
            while (true)
            {
                // The 3π/2 phase makes the wave start at 0 and rise first. With shift 0, amplitude
                // 0.05 and speed 2, the scale starts at the initial value and peaks at initial +
                // 0.05 after π/4 ≈ 0.785 s.
                var newScale = Mathf.Cos(shift + 3f * Mathf.PI / 2f + (Time.time - startTime) * speed) * amplitude + _initialScale;
                _rectTransform.localScale = Vector3.one * newScale;
                yield return null;
            }
        }
    }
}
