/*
 * Drives the example program through its text click command: a save slot's Add loads the Game
 * scene, a click on the Game HUD opens the pause menu, and in the settings the option arrows step
 * the shown language.
 */
using Example;
using Gallenia.SimpleUiKit.Core.Loading_Screen;
using Gallenia.SimpleUiKit.Core.Menu;
using UnityEngine;
using Xunit;

namespace SimpleUiKit.Tests
{
    public class ClickTests : KitTest
    {
        [Fact]
        public void ClicksReachSaveSlotsThePauseButtonAndTheSettingsArrows()
        {
            Program.Run("click Slot 2 Add");
            Host.RunSeconds(4f);
            Assert.True(LoadingScreen.Instance.IsSceneLoaded("Game"));

            Program.Run("click Game HUD");
            Host.RunSeconds(0.6f);
            Assert.True(Get<MenuCanvas>().IsCompletelyVisible());

            // Down then Confirm picks the settings entry of the pause menu.
            Press("Down");
            Press("Confirm");
            Program.Run("click Option Previous");
            Assert.Equal("English", Text("Option Value"));
            Program.Run("click Option Next");
            Assert.Equal("Deutsch", Text("Option Value"));
        }
    }
}
