/*
 * Drives the settings dialog. When shown, it fills the tab strip with the categories allowed on
 * the running platform and displays the first one; each frame, it turns input actions into tab
 * switches or row navigation. OnSuccessfulSwitch is the one place that pushes a category into the
 * child pages and the row viewer, and it serves both as the tab callback and for the first page.
 */
using System.Collections.Generic;
using System.Linq;
using Gallenia.SimpleInput;
using Gallenia.SimpleTools.Scriptable_Objects;
using Gallenia.SimpleUiKit.Core.Input;
using Gallenia.SimpleUiKit.Core.Settings.Scriptable_Objects;
using Gallenia.SimpleUiKit.Core.Tab_Dialog;
using UnityEngine;
using UnityEngine.Events;
using Zenject;

namespace Gallenia.SimpleUiKit.Core.Settings.Visual_Elements
{
    public class SettingsDialog : Dialog
    {
        [SerializeField] private UnityEvent onPageChange;
        
        [Inject] private InputService _inputService;
        
        private DialogTabs _dialogTabs;
        private ITabDialogCategoryViewer _tabDialogCategoryViewer;
        
        protected override void OnStart()
        {
            base.OnStart();
            
            // These are looked up once here, so the child tab and viewer components must already
            // exist when the dialog starts.
            _dialogTabs = GetComponentInChildren<DialogTabs>();
            _tabDialogCategoryViewer = GetComponentInChildren<ITabDialogCategoryViewer>();
        }
        
        protected override void OnShow()
        {
            _dialogTabs.Apply(GetCategories(), OnSuccessfulSwitch);
            OnSuccessfulSwitch(0);
        }

        private IEnumerable<ITabDialogCategory> GetCategories()
        {
            // First throws when no AllSettings asset is found. Both the tabs and
            // OnSuccessfulSwitch index into this filtered order, so an index means the nth
            // category shown on this platform.
            return ScriptableObjectProvider.GetAll<AllSettings>()
                .First().settingsCategories
                .Where(s => !s.excludedRuntimePlatforms.Contains(Application.platform));
        }

        private void OnSuccessfulSwitch(int index)
        {
            var dialogPages = GetCategories().ToList();

            foreach (var tabDialogPageElement in GetComponentsInChildren<ITabDialogPageElement>())
            {
                tabDialogPageElement.Apply(dialogPages[index]);
            }
            
            _tabDialogCategoryViewer.Apply(dialogPages[index]);
        }

        protected override void OnUpdate()
        {
            // Input is ignored while the dialog is still fading in or out.
            if (!IsCompletelyVisible())
            {
                return;
            }
            
            // The checks run in priority order and each returns after acting, so at most one
            // action happens per frame. Page changes win over row moves, and fresh left or right
            // presses come before the held checks, so the first frame of a press steps a value
            // rather than sliding it.
            if (_inputService.GetButtonDown(InputActions.PreviousPage))
            {
                _dialogTabs.SwitchToPreviousPageIfPossible();
                // This event is raised on every press, whether or not a page switch was possible.
                onPageChange.Invoke();
                return;
            }
            
            if (_inputService.GetButtonDown(InputActions.NextPage))
            {
                _dialogTabs.SwitchToNextPageIfPossible();
                onPageChange.Invoke();
                return;
            }
            
            if (_inputService.GetButtonDown(InputActions.Up))
            {
                _tabDialogCategoryViewer.SwitchToUpperIfPossible();
                return;
            }
            
            if (_inputService.GetButtonDown(InputActions.Down))
            {
                _tabDialogCategoryViewer.SwitchToLowerIfPossible();
                return;
            }
            
            if (_inputService.GetButtonDown(InputActions.Right))
            {
                _tabDialogCategoryViewer.SwitchToRightIfPossible();
                return;
            }
            
            if (_inputService.GetButtonDown(InputActions.Left))
            {
                _tabDialogCategoryViewer.SwitchToLeftIfPossible();
                return;
            }
            
            if (_inputService.GetButton(InputActions.Right))
            {
                _tabDialogCategoryViewer.HoldRightIfPossible();
                return;
            }
            
            if (_inputService.GetButton(InputActions.Left))
            {
                _tabDialogCategoryViewer.HoldLeftIfPossible();
                return;
            }
        }
    }
}
