/*
 * Select effect that switches a text, an image or both between a highlight color and a default
 * color. The animated and immediate variants behave the same and set the color at once. A target
 * left unassigned is skipped.
 */
namespace Gallenia.SimpleUiKit.Core.Select.Effects
{
    using TMPro;
    using UnityEngine;
    using UnityEngine.UI;

    public class ChangeColorOnSelect : MonoBehaviour, ISelectEffect
    {
        [SerializeField]
        private TMP_Text text;

        [SerializeField]
        private Image image;

        /// <summary>
        /// White at 100/255 alpha, about 39% opacity.
        /// </summary>
        [SerializeField]
        private Color defaultColor = new Color(1, 1, 1, 100f / 255f);

        [SerializeField]
        private Color highlightColor = new Color(1, 1, 1, 1);

        public void Select()
        {
            SetColor(highlightColor);
        }

        public void SelectImmediate()
        {
            SetColor(highlightColor);
        }

        public void Deselect()
        {
            SetColor(defaultColor);
        }

        public void DeselectImmediate()
        {
            SetColor(defaultColor);
        }

        private void SetColor(Color color)
        {
            if (text)
            {
                text.color = color;
            }

            if (image)
            {
                image.color = color;
            }
        }
    }
}
