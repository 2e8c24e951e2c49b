using System;
using System.Collections.Generic;
using Gallenia.SimpleTools.Transform_Handling;
using Gallenia.SimpleUiKit.Core.Select;
using UnityEngine;
using Zenject;

namespace Gallenia.SimpleUiKit.Core.Tab_Dialog
{
    /// <summary>
    /// Tab row of a tab dialog: one tab per category, the current one selected; paging stops at the
    /// first and last tab without wrapping.
    /// </summary>
    public class DialogTabs : SingleSelect
    {
        [SerializeField] private GameObject tabPrefab;

        [Inject] private DiContainer _diContainer;

        private Action<int> _onSuccessfulSwitch;

        /// <summary>
        /// Old tabs are removed and unregistered before new ones are made, so the first category is
        /// tab 0 again.
        /// </summary>
        public void Apply(IEnumerable<ITabDialogCategory> categories, Action<int> onSuccessfulSwitch)
        {
            _onSuccessfulSwitch = onSuccessfulSwitch;
            ChildDeleter.DeleteAllChildren(transform);
            ClearSelectables();

            foreach (var category in categories)
            {
                // Created through the container so the tab's injected fields get filled.
                var dialogTab = _diContainer.InstantiatePrefabForComponent<DialogTab>(tabPrefab, transform);
                dialogTab.Apply(category);
                RegisterSelectable(dialogTab);
            }

            DeselectAllImmediate();
            SelectImmediate(0);
        }

        public void SwitchToNextPageIfPossible()
        {
            var previousIndex = GetActiveIndex();
            SelectNext();
            NotifyIfSwitched(previousIndex);
        }

        public void SwitchToPreviousPageIfPossible()
        {
            var previousIndex = GetActiveIndex();
            SelectPrevious();
            NotifyIfSwitched(previousIndex);
        }

        /// <summary>
        /// The callback runs only when the selection moved, so a press at either end changes no page.
        /// </summary>
        private void NotifyIfSwitched(int previousIndex)
        {
            if (GetActiveIndex() != previousIndex)
            {
                _onSuccessfulSwitch(GetActiveIndex());
            }
        }
    }
}
