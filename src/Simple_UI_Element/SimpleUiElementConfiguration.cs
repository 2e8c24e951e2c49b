/*
 * Asset holding animation and sound tuning values for UI elements: appear delay, fade timing,
 * bounce, slide and scale, each motion with its mapping function type. It only stores data and
 * contains no logic.
 */
using Gallenia.SimpleCoroutines;
using UnityEngine;

namespace Gallenia.SimpleUiKit.Core.Simple_UI_Element
{
    [CreateAssetMenu(fileName = "Simple UI Element Configuration", menuName = "GALLENIA/Simple UI Element Configuration")]
    public class SimpleUiElementConfiguration : ScriptableObject
    {
        public float appearDelay;
        [Header("Fade")]
        public float fadeStartOnFadeOut;
        public float fadeStartOnFadeIn;
        public float fadeDuration;
        public MappingFunctionType mappingFunctionTypeFade;
        [Header("Bounce")]
        public float bounceRange;
        public float bounceTime;
        public MappingFunctionType mappingFunctionTypeBounce;
        [Header("Slide")]
        public bool usePositionInsteadOfAnchors;
        /// <summary>
        /// The inspector limits the slide range to values from 0 to 1.
        /// </summary>
        [Range(0, 1)]
        public float slideRange;
        public float slideTime;
        public MappingFunctionType mappingFunctionTypeSlide;
        [Header("Sound")]
        public string fadeInSoundEventKey;
        public string fadeOutSoundEventKey;
        /// <summary>
        /// The default curve holds the value 1 from time 0 to time 1 until it is edited.
        /// </summary>
        [Header("Scale")]
        public AnimationCurve sizeOverTime = AnimationCurve.Linear(0, 1, 1, 1);
    }
}
