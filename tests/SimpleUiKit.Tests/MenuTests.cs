/*
 * Checks the pause menu through key presses, pointer events and direct calls. Each test reads the
 * canvas, menu and settings dialog through their hidden and completely visible states, and reads
 * the current button from which labels are dimmed. Loading calls from the loading screen are mixed
 * in to show that the menu stays shut while loading and that the cursor lock on close depends on
 * the loaded scenes.
 */
using System.Collections.Generic;
using Example;
using Gallenia.SimpleUiKit.Core.Loading_Screen;
using Gallenia.SimpleUiKit.Core.Menu;
using Gallenia.SimpleUiKit.Core.Menu._scripts._main_menu;
using Gallenia.SimpleUiKit.Core.Menu.Transition;
using Gallenia.SimpleUiKit.Core.Settings.Visual_Elements;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace SimpleUiKit.Tests
{
    public class MenuTests : KitTest
    {
        [Fact]
        public void PauseMenuFadesInOnMenuKeyAndOutOnBack()
        {
            var canvas = Get<MenuCanvas>();
            var menu = Get<Menu>();
            Assert.True(canvas.IsHidden() && menu.IsHidden());

            Press("Menu", 0.1f);
            // A tenth of a second into the fade, both canvas and menu are between hidden and fully
            // visible.
            Assert.False(canvas.IsHidden() || canvas.IsCompletelyVisible());
            Assert.False(menu.IsHidden() || menu.IsCompletelyVisible());
            Host.RunSeconds(0.5f);
            Assert.True(canvas.IsCompletelyVisible() && menu.IsCompletelyVisible());
            Assert.False(ExampleScenes.Input.IsCursorLocked);

            Press("Back", 0.1f);
            Assert.False(canvas.IsHidden() || canvas.IsCompletelyVisible());
            Host.RunSeconds(0.5f);
            Assert.True(canvas.IsHidden() && menu.IsHidden());
        }

        [Fact]
        public void MenuButtonsRunTheirActionsOnConfirmAndPointerPress()
        {
            Press("Menu");
            Host.TakeLog();
            Press("Up");
            Press("Down");
            Press("Down");
            Press("Down");
            // Up and four Downs leave Quit as the current button, shown by its label being the one
            // not dimmed.
            Press("Down");
            Assert.False(IsDim("Quit Label"));
            // Hovering moves the current button too: Discord's label brightens and Quit's dims.
            Host.PointerEnter(Host.Find("Discord"));
            Assert.False(IsDim("Discord Label"));
            Assert.True(IsDim("Quit Label"));

            Press("Confirm", 0f);
            // Two Confirms with no time between them still open the link only once, as the Single
            // check on the log shows.
            Press("Confirm", 0f);
            var log = Host.TakeLog();
            Assert.Single(log.FindAll(l => l == "Opened URL https://discord.gg/ExampleInvite"));
            Assert.Contains("Sound played: ui.confirm", log);

            // A pointer press runs a button's action without first moving the highlight to it.
            Host.PointerDown(Host.Find("Quit"));
            Assert.True(Host.QuitRequested);

            Host.PointerDown(Host.Find("Continue"));
            Host.RunSeconds(0.6f);
            Assert.True(Get<MenuCanvas>().IsHidden());
        }

        [Fact]
        public void SettingsSwapsTheMenuForTheDialogAndBackReturns()
        {
            Press("Menu");
            Press("Down");
            Press("Confirm");
            Assert.True(Get<SettingsDialog>().IsCompletelyVisible());
            Assert.True(Get<Menu>().IsHidden());

            Press("Back");
            Assert.True(Get<SettingsDialog>().IsHidden());
            Assert.True(Get<Menu>().IsCompletelyVisible());
            Assert.True(Get<MenuCanvas>().IsCompletelyVisible());
        }

        [Fact]
        public void MenuOpensOnlyFromHiddenAndNotWhileLoading()
        {
            var canvas = Get<MenuCanvas>();
            // A predicate that always returns false keeps the loading screen up, so the Menu key
            // below finds the menu blocked and the canvas stays hidden.
            LoadingScreen.Instance.FadeInAndUnloadAndLoad(new List<string>(), new List<string>(), () => false);
            Host.RunSeconds(0.1f);
            Press("Menu");
            Assert.True(canvas.IsHidden());

            Restart();
            var open = Get<OpenMenuCanvas>();
            open.Open();
            Host.RunSeconds(0.1f);
            var alpha = Get<MenuCanvas>().GetComponent<CanvasGroup>().alpha;
            // A second Open during the fade leaves the alpha where it was, so the fade is neither
            // restarted nor advanced.
            open.Open();
            Assert.Equal(alpha, Get<MenuCanvas>().GetComponent<CanvasGroup>().alpha);
            Host.RunSeconds(0.6f);
            Assert.True(Get<MenuCanvas>().IsCompletelyVisible());
            // The same Menu key that opens the menu closes it once it is fully visible.
            Press("Menu");
            Assert.True(Get<MenuCanvas>().IsHidden());
        }

        [Fact]
        public void CursorIsLockedOnCloseOnlyWhileAListedSceneIsLoaded()
        {
            Press("Menu");
            Press("Back");
            // With no listed scene loaded, closing the menu leaves the cursor free.
            Assert.False(ExampleScenes.Input.IsCursorLocked);

            LoadingScreen.Instance.FadeInAndUnloadAndLoad(new List<string> { "Title" }, new List<string> { "Game" });
            Host.RunSeconds(4f);
            Press("Menu");
            // The first press opens and the second closes; with Game loaded, the close locks the
            // cursor.
            Press("Menu");
            Assert.True(ExampleScenes.Input.IsCursorLocked);
        }

        [Fact]
        public void MenuButtonsStartOverAfterButtonsAreRemoved()
        {
            Press("Menu");
            Press("Down");
            Object.Destroy(Host.Find("Continue"));
            // Object.Destroy takes effect at the end of the frame, so a frame is run before the
            // buttons are told of the removal.
            Host.RunFrame();
            Get<MenuButtons>().AfterRemovingOneOrMoreMenuButtons();
            // The selection starts over on the first remaining button, Settings, and Down then
            // moves on to Discord.
            Assert.False(IsDim("Settings Label"));
            Press("Down");
            Assert.False(IsDim("Discord Label"));
            Assert.True(IsDim("Settings Label"));
        }
    }
}
