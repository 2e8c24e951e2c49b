/*
 * Main menu panel. It starts hidden and optionally fades in from the left after a delay. While
 * fully visible, it turns Down, Up and Confirm presses into selection moves and invocation on the
 * child MenuButtons.
 */
using Gallenia.SimpleCoroutines;
using Gallenia.SimpleInput;
using Gallenia.SimpleUiKit.Core.Input;
using Gallenia.SimpleUiKit.Core.Menu._scripts._main_menu;
using Gallenia.SimpleUiKit.Core.Simple_UI_Element;
using UnityEngine;
using Zenject;

namespace Gallenia.SimpleUiKit.Core.Menu
{
    public class Menu : SimpleUiElement
    {
        [SerializeField] private float fadeInAfterDuration;

        [Inject] private InputService _inputService;

        private MenuButtons _menuButtons;
        private float _lastTimeOfConfirm;

        protected override void OnStart()
        {
            HideImmediate();

            _menuButtons = GetComponentInChildren<MenuButtons>();

            // Zero or a negative delay leaves the menu hidden until something else shows it, such
            // as MenuCanvas.Show.
            if (fadeInAfterDuration <= 0f)
            {
                return;
            }

            StartCoroutine(Coroutines.InvokeAction(FadeInFromLeft, fadeInAfterDuration));
        }

        private void Update()
        {
            // Input is ignored during fades so that presses can't act on a half-shown menu.
            if (!IsCompletelyVisible())
            {
                return;
            }

            // The else-if chain handles one action per frame, and Down takes precedence over Up
            // and Confirm.
            if (_inputService.GetButtonDown(InputActions.Down))
            {
                _menuButtons.SelectNext();
            }
            else if (_inputService.GetButtonDown(InputActions.Up))
            {
                _menuButtons.SelectPrevious();
            }
            else if (Time.realtimeSinceStartup >= _lastTimeOfConfirm + 0.2f &&
                     _inputService.GetButtonDown(InputActions.Confirm))
            {
                _menuButtons.InvokeSelectable();
                _lastTimeOfConfirm = Time.realtimeSinceStartup;
            }
        }
    }
}
