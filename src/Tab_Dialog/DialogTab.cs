using Gallenia.SimpleLocalization.Unity.Components;
using Gallenia.SimpleLocalization.Unity.Core;
using Gallenia.SimpleUiKit.Core.Select;
using TMPro;
using UnityEngine;

namespace Gallenia.SimpleUiKit.Core.Tab_Dialog
{
    /// <summary>
    /// One tab of DialogTabs, naming its category; it is selected only by paging, not by hover.
    /// </summary>
    public class DialogTab : Selectable, ILocalized
    {
        [SerializeField] private TextMeshProUGUI text;
        [SerializeField] private UnityEngine.UI.Image image;

        private ITabDialogCategory _tabDialogCategory;

        public void Apply(ITabDialogCategory tabDialogCategory)
        {
            _tabDialogCategory = tabDialogCategory;
            // Only a tab with an image shows the category's sprite, and only when it has one.
            if (image && tabDialogCategory.GetSprite())
            {
                image.sprite = tabDialogCategory.GetSprite();
            }

            UpdateTexts();
        }

        public void OnLanguageHasChanged()
        {
            UpdateTexts();
        }

        protected override bool SelectOnHover()
        {
            return false;
        }

        private void UpdateTexts()
        {
            // A language change can arrive before Apply, when there is no category to name yet.
            if (_tabDialogCategory == null)
            {
                return;
            }

            text.text = LocalizationService.Instance.ResolveLocalizationKey(_tabDialogCategory.GetNameKey());
        }
    }
}
