/*
 * Holds the two border images that BorderButton tints, and the alpha each border uses when enabled
 * or disabled.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Gallenia.SimpleUiKit.Core.Buttons
{
    public class BorderButtonImages : MonoBehaviour
    {
        public float alphaOuterBorder;
        public float alphaInnerBorder;
        public float alphaOuterBorderDisabled;
        public float alphaInnerBorderDisabled;
        public Image outerBorder;
        public Image innerBorder;
    }
}
