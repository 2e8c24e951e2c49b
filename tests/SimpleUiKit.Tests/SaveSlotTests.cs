/*
 * Drives the save-slot selection screen with simulated input and checks what it shows and does.
 * The tests cover the play-time and update-time labels, which buttons each slot offers, moving
 * between those buttons, loading a save through the loading screen, button overrides, and the
 * deletion dialog. Every test starts with slots 1 and 3 holding saves and slot 2 empty. Simulated
 * time is advanced with Host.RunSeconds so that fades and scene loads finish before the asserts
 * run.
 */
using System;
using Example;
using Gallenia.SimpleUiKit.Core.Loading_Screen;
using Gallenia.SimpleUiKit.Core.Save_Slot_Selection;
using UnityEngine;
using Xunit;

namespace SimpleUiKit.Tests
{
    public class SaveSlotTests : KitTest
    {
        /// <summary>
        /// Slot 1's play time of 26 h 5 min is shown as total hours, 26:05h, rather than being
        /// split into days. Slot 3's 3 h 7 min is padded to 03:07h. Right moves from slot 1 Select
        /// to slot 1 Delete, and Confirm opens the deletion dialog. The dialog repeats the same
        /// time format and shows the update time as day.month.year hours:minutes.
        /// </summary>
        [Fact]
        public void PlayTimesOfADayOrMoreShowTheTotalHours()
        {
            Assert.Equal("26:05h", Text("Slot 1 Play Time Text"));
            Assert.Equal("03:07h", Text("Slot 3 Play Time Text"));
            Press("Right");
            Press("Confirm");
            Assert.Equal("Delete save slot 1", Text("Deletion Heading"));
            Assert.Equal("26:05h", Text("Deletion Play Time"));
            Assert.Equal("01.12.2026 18:30", Text("Deletion Updated At"));
        }

        /// <summary>
        /// A saved slot has Select but no Add, and an empty slot has Add but no Select and a blank
        /// update time. The selected button's label is the one that is not dimmed.
        /// </summary>
        [Fact]
        public void SlotsShowTheirStateAndSelectLoadsTheSaveThroughTheLoadingScreen()
        {
            Assert.Null(Host.Find("Slot 1 Add"));
            Assert.Null(Host.Find("Slot 2 Select"));
            Assert.Equal("", Text("Slot 2 Updated At"));
            Assert.Equal("10.12.2026 09:15", Text("Slot 3 Updated At"));
            Assert.False(IsDim("Slot 1 Select Label"));

            // Left on the first button keeps the selection there, because navigation does not
            // wrap.
            Press("Left");
            Assert.False(IsDim("Slot 1 Select Label"));
            // Counting the buttons, slot 1 Select, slot 1 Delete, slot 2 Add, slot 3 Select and
            // slot 3 Delete, slot 3 Delete is reached after four presses. The two extra presses
            // stay on it.
            for (var i = 0; i < 6; i++)
            {
                Press("Right");
            }

            Assert.False(IsDim("Slot 3 Delete Label"));
            Press("Left");
            Press("Confirm", 0.1f);
            // The save is loaded right away: slot 3's play time of 3 h 7 min is read back while
            // the loading screen is still showing.
            Assert.Equal(new TimeSpan(3, 7, 0), ExampleScenes.Saves.GetSaveGame().timePlayed);
            Assert.False(LoadingScreen.Instance.IsHidden());
            // The scene swap from Title to Game needs the 3.5 s of simulated time before the
            // loaded-scene checks pass.
            Host.RunSeconds(3.5f);
            Assert.False(LoadingScreen.Instance.IsSceneLoaded("Title"));
            Assert.True(LoadingScreen.Instance.IsSceneLoaded("Game"));
        }

        /// <summary>
        /// A SaveSlotButtonOverride on a slot button replaces its default action. The select
        /// override still lets the slot container hide.
        /// </summary>
        [Fact]
        public void AddStartsTheEmptySlotAndOverridesReplaceSelectAndAdd()
        {
            var selectOverride = Host.Find("Slot 1 Select").AddComponent<RecordingOverride>();
            Press("Confirm");
            Assert.Equal("select", selectOverride.Called);
            Assert.True(Get<SaveSlotAlphaContainer>().IsHidden());
            Assert.True(LoadingScreen.Instance.IsSceneLoaded("Title"));

            // The container is shown again, and 0.6 s lets its fade-in finish before the next
            // input.
            Get<SaveSlotAlphaContainer>().Show();
            Host.RunSeconds(0.6f);
            var addOverride = Host.Find("Slot 2 Add").AddComponent<RecordingOverride>();
            // The pointer entering Slot 2 Add makes it the selected button, so the following
            // Confirm goes to it.
            Host.PointerEnter(Host.Find("Slot 2 Add"));
            Press("Confirm");
            Assert.Equal("add", addOverride.Called);

            // With the override removed, Confirm on the still-selected Slot 2 Add starts a new
            // save with zero play time and loads Game.
            UnityEngine.Object.Destroy(addOverride);
            Get<SaveSlotAlphaContainer>().Show();
            Host.RunSeconds(0.6f);
            Press("Confirm");
            Assert.Equal(TimeSpan.Zero, ExampleScenes.Saves.GetSaveGame().timePlayed);
            Host.RunSeconds(3.5f);
            Assert.True(LoadingScreen.Instance.IsSceneLoaded("Game"));
        }

        [Fact]
        public void TheDeletionDialogClosesOnBackAndDeletesOnConfirm()
        {
            var container = Get<SaveSlotAlphaContainer>();
            var dialog = Get<SaveSlotDeletionDialog>();
            // Right selects slot 1 Delete. Just 0.1 s after Confirm the dialog is still hidden,
            // and it only becomes fully visible, with the container hidden, 1 s later.
            Press("Right");
            Press("Confirm", 0.1f);
            Assert.True(dialog.IsHidden());
            Host.RunSeconds(1f);
            Assert.True(dialog.IsCompletelyVisible() && container.IsHidden());

            Host.TakeLog();
            // Back closes the dialog without deleting, plays the back sound and returns the
            // container with the save still in slot 0.
            Press("Back", 1f);
            AssertLogged("Sound played: ui.back");
            Assert.True(dialog.IsHidden() && container.IsCompletelyVisible());
            Assert.True(ExampleScenes.Saves.Exists(0));

            // The selection is still on slot 1 Delete: the first Confirm reopens the dialog and
            // the second confirms the deletion.
            Press("Confirm", 1f);
            Press("Confirm", 1f);
            Assert.False(ExampleScenes.Saves.Exists(0));
            Assert.True(dialog.IsHidden() && container.IsCompletelyVisible());
            // The emptied slot 1 turns into an Add button, and its label is undimmed because the
            // selection lands on it.
            Assert.NotNull(Host.Find("Slot 1 Add"));
            Assert.Null(Host.Find("Slot 1 Select"));
            Assert.False(IsDim("Slot 1 Add Label"));
        }

        /// <summary>
        /// Stands in for a slot button's action and records which override method ran last.
        /// </summary>
        private class RecordingOverride : SaveSlotButtonOverride
        {
            public string Called;

            public override void ExecuteSelectOverride()
            {
                Called = "select";
            }

            public override void ExecuteAddOverride()
            {
                Called = "add";
            }
        }
    }
}
