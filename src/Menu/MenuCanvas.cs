/*
 * Outer canvas holding the main menu and the settings dialog. Show refuses to open while the
 * loading screen is visible. It hides both children immediately, unlocks input, and fades the
 * canvas and menu in together. Close runs only when the canvas is fully visible: it fades out the
 * menu if shown, locks input when a listed scene is loaded, and fades the canvas out.
 */
using System.Collections.Generic;
using System.Linq;
using Gallenia.SimpleCodePatterns.Singleton;
using Gallenia.SimpleInput;
using Gallenia.SimpleUiKit.Core.Loading_Screen;
using Gallenia.SimpleUiKit.Core.Settings.Visual_Elements;
using Gallenia.SimpleUiKit.Core.Simple_UI_Element;
using UnityEngine;
using Zenject;

namespace Gallenia.SimpleUiKit.Core.Menu
{
    public class MenuCanvas : SimpleUiElement
    {
        [SerializeField] private List<string> sceneNamesWhenToLockCursorOnClose;

        [Inject] private Menu _menu;
        [Inject] private InputService _inputService;
        [Inject] private SettingsDialog _settingsDialog;

        public void Show()
        {
            if (!LoadingScreen.Instance.IsHidden())
            {
                return;
            }

            // Hiding the dialog first means a reopen always starts on the main menu rather than a
            // leftover settings view.
            _settingsDialog.HideImmediate();
            _menu.HideImmediate();
            _inputService.Unlock();
            FadeInFromLeft();
            _menu.FadeInFromLeft();
        }

        public void Close()
        {
            if (!IsCompletelyVisible())
            {
                return;
            }

            if (!_menu.IsHidden())
            {
                _menu.FadeOutToLeft();
            }

            // True when any listed name is among the loaded scenes; an empty list never locks.
            var shouldLockCursor =
                sceneNamesWhenToLockCursorOnClose.Any(s =>
                    LoadingScreen.Instance.GetAllLoadedSceneNames().Contains(s));
            if (shouldLockCursor)
            {
                _inputService.Lock();
            }

            FadeOutToLeft();
        }
    }
}
