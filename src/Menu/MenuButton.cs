/*
 * Selectable main-menu entry. When invoked through selection input or by pointer down, it runs
 * each injected IMenuAction in list order.
 */
using System.Collections.Generic;
using Gallenia.SimpleAudioSolution.Access;
using Gallenia.SimpleInput;
using Gallenia.SimpleUiKit.Core.Select;
using UnityEngine;
using UnityEngine.EventSystems;
using Zenject;

namespace Gallenia.SimpleUiKit.Core.Menu
{
    public class MenuButton : Selectable, IAdaptToDifferentInputTypes, IPointerDownHandler
    {
        [SerializeField] private string confirmSound;

        [Inject] private Menu _menu;
        [Inject] private List<IMenuAction> _menuActions;

        protected override void OnInvoke()
        {
            ExecuteMenuAction();
        }

        /// <summary>
        /// Input type changes need no adaptation for this button.
        /// </summary>
        public void OnInputTypeChanged(InputType inputType)
        {
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            ExecuteMenuAction();
        }

        /// <summary>
        /// Ignored while the menu is not fully visible or this button's object is inactive. A blank
        /// confirmSound plays no sound.
        /// </summary>
        private void ExecuteMenuAction()
        {
            if (!_menu.IsCompletelyVisible())
            {
                return;
            }

            if (!gameObject.activeSelf)
            {
                return;
            }

            if (!string.IsNullOrWhiteSpace(confirmSound))
            {
                SoundAccess.GetInstance().PlayOneShot2D(confirmSound);
            }

            foreach (var menuAction in _menuActions)
            {
                menuAction.Execute();
            }
        }
    }
}
