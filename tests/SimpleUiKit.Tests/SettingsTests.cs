/*
 * Opens the settings dialog from the menu with simulated input and checks its tabs, its rows and
 * the effect of each setting: language, monitor, resolution, screen mode, frame-rate cap, mouse
 * and controller speed, axis inversion, mixer volumes, and the border buttons that step an
 * option's value. Each row is read back as its TMP texts joined with " | ", so a label and value
 * give "Max FPS | 120 FPS". The selected row is found as the one whose first text is fully opaque.
 * Some tests change a setting, call Restart and check that the value kept in PlayerPrefs is
 * applied again at start. Pages 0 to 3 are General, Display, Controls and Audio.
 */
using System.Linq;
using Example;
using Gallenia.SimpleAudioSolution.Access;
using Gallenia.SimpleInput;
using Gallenia.SimpleUiKit.Core.Buttons;
using Gallenia.SimpleUiKit.Core.Settings.Common_Settings.Active_Resolution;
using Gallenia.SimpleUiKit.Core.Settings.Common_Settings.Axis_Inversion;
using Gallenia.SimpleUiKit.Core.Settings.Common_Settings.Controller_Speed;
using Gallenia.SimpleUiKit.Core.Settings.Common_Settings.Mouse_Speed;
using Gallenia.SimpleUiKit.Core.Settings.Visual_Elements;
using Gallenia.SimpleUiKit.Core.Tab_Dialog;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace SimpleUiKit.Tests
{
    public class SettingsTests : KitTest
    {
        /// <summary>
        /// Menu opens the menu, Down moves from Continue to Settings and Confirm opens the dialog.
        /// nextPages then selects a tab, for example 2 for Controls.
        /// </summary>
        private static void OpenSettings(int nextPages = 0)
        {
            Press("Menu");
            Press("Down");
            Press("Confirm");
            for (var i = 0; i < nextPages; i++)
            {
                Press("Next Page");
            }
        }

        private static string[] Texts(Component parent)
        {
            // Texts are collected in hierarchy order, so a row's label comes before its value.
            return parent.GetComponentsInChildren<TMP_Text>().Select(t => t.text).ToArray();
        }

        private static string[] Rows()
        {
            return Get<SettingsDialogSelectionList>().GetComponentsInChildren<SettingsDialogSelectionEntry>()
                .Select(r => string.Join(" | ", Texts(r))).ToArray();
        }

        private static string SelectedRow()
        {
            // Single throws unless exactly one row's first text has alpha 1, so this also asserts
            // that exactly one row is selected.
            return Get<SettingsDialogSelectionList>().GetComponentsInChildren<SettingsDialogSelectionEntry>()
                .Select(r => r.GetComponentInChildren<TMP_Text>()).Single(t => t.color.a == 1f).text;
        }

        [Fact]
        public void TabsPageWithoutWrapAndRebuildTheRows()
        {
            OpenSettings();
            Assert.Equal(new[] { "General", "Display", "Controls", "Audio" }, Texts(Get<DialogTabs>()));
            Assert.Equal(new[] { "Language | English", "Max FPS | 120 FPS" }, Rows());

            // Previous Page on the first tab stays there, since the tabs do not wrap.
            Press("Previous Page");
            Assert.Equal(new[] { "Language | English", "Max FPS | 120 FPS" }, Rows());
            Assert.False(IsDim("Tab Label"));

            Press("Next Page");
            Assert.Equal(new[] { "Monitor | Display 1 (0)", "Resolution | 1920 x 1080", "Screen mode | Full screen" }, Rows());
            // From Display, Controls and then Audio are reached, and the third Next Page stays on
            // Audio, the last tab.
            Press("Next Page");
            Press("Next Page");
            Press("Next Page");
            Assert.Equal(new[] { "Music volume | 100%", "Effects volume | 100%" }, Rows());
        }

        [Fact]
        public void RowsShowTheirControlAndMoveWithoutWrapScrollingForAGamepad()
        {
            OpenSettings(2);
            var rows = Get<SettingsDialogSelectionList>().GetComponentsInChildren<SettingsDialogSelectionEntry>();
            // The Controls page builds nine rows. The speed row carries a slider and no toggle.
            Assert.Equal(9, rows.Length);
            Assert.NotNull(rows[0].GetComponentInChildren<SettingsSlider>());
            Assert.Null(rows[0].GetComponentInChildren<SettingsToggle>());
            Assert.Equal("Invert mouse X | Off", Rows()[3]);
            Assert.Equal("Invert controller Y | On", Rows()[6]);

            // The first row is selected when the page opens. Up does not wrap to the last row, so
            // Mouse speed stays selected.
            Press("Up");
            Assert.Equal("Mouse speed", SelectedRow());
            var scroll = Get<ScrollRect>();
            // Five gamepad Down presses move from row 0 to row 5, Invert controller X. Given 1 s,
            // the list scrolls to its bottom.
            for (var i = 0; i < 5; i++)
            {
                Press("Down", 0.1f, InputType.Gamepad);
            }

            Assert.Equal("Invert controller X", SelectedRow());
            Host.RunSeconds(1f);
            Assert.True(scroll.normalizedPosition.y < 0.01f);
            // Five more presses would go past row 8, and the selection stops on the last row,
            // Invert touch Y.
            for (var i = 0; i < 5; i++)
            {
                Press("Down", 0.1f, InputType.Gamepad);
            }

            Assert.Equal("Invert touch Y", SelectedRow());
        }

        [Fact]
        public void ItemsAndCategoriesExcludedForThisPlatformAreLeftOut()
        {
            // Excluding the first General item, Language, and the whole Display category for the
            // running platform removes Language's row and the Display tab, so Next Page goes
            // straight to Controls.
            ExampleScenes.AllSettings.settingsCategories[0].settingsItems[0].excludedRuntimePlatforms.Add(Application.platform);
            ExampleScenes.AllSettings.settingsCategories[1].excludedRuntimePlatforms.Add(Application.platform);
            OpenSettings();
            Assert.Equal(new[] { "General", "Controls", "Audio" }, Texts(Get<DialogTabs>()));
            Assert.Equal(new[] { "Max FPS | 120 FPS" }, Rows());
            Press("Next Page");
            Assert.Equal(9, Rows().Length);
        }

        [Fact]
        public void ChoosingALanguageChangesEveryLocalizedText()
        {
            OpenSettings();
            // Right on the Language row switches to German. Tab names, row labels and values on
            // other pages update too, for example "Aus" for Off.
            Press("Right");
            Assert.Equal(new[] { "Allgemein", "Anzeige", "Steuerung", "Audio" }, Texts(Get<DialogTabs>()));
            Assert.Equal(new[] { "Sprache | Deutsch", "Max. FPS | 120 FPS" }, Rows());
            Press("Next Page");
            Press("Next Page");
            Assert.Equal("Maus X invertieren | Aus", Rows()[3]);
        }

        [Fact]
        public void DisplaySettingsMoveTheWindowAndApplyAndRememberTheResolution()
        {
            OpenSettings(1);
            // Resolutions are listed from largest to smallest.
            var resolutions = Get<ActiveResolution>().GetResolutions().Select(r => $"{r.width}x{r.height}");
            Assert.Equal(new[] { "2560x1440", "1920x1080", "1280x720" }, resolutions);

            // Right on Monitor moves the window to the second display and stores its index, 1,
            // under UnitySelectMonitor.
            Press("Right");
            AssertLogged("Window moved to Display 2 at 320, 180");
            Assert.Equal(1, PlayerPrefs.GetInt("UnitySelectMonitor"));
            Press("Down");
            // Right moves the resolution from 1920 x 1080 to 1280 x 720. Since that is the last
            // entry, the next Right leaves the width at 1280.
            Press("Right");
            Assert.Equal(1280, Screen.width);
            Press("Right");
            Assert.Equal(1280, Screen.width);
            Press("Down");
            Press("Right");
            Assert.Equal(FullScreenMode.Windowed, Screen.fullScreenMode);

            // After Restart the stored monitor, resolution and windowed mode are applied again and
            // shown in the rows.
            Restart();
            Assert.Equal(new[] { 1280, 720 }, new[] { Screen.width, Screen.height });
            OpenSettings(1);
            Assert.Equal(new[] { "Monitor | Display 2 (1)", "Resolution | 1280 x 720", "Screen mode | Window" }, Rows());

            // The saved monitor is no longer connected: the first display is used.
            PlayerPrefs.SetInt("UnitySelectMonitor", 2);
            // Saving writes the preference out before Restart reads it.
            PlayerPrefs.Save();
            Restart();
            // No error is logged for the missing display during the restart, and the Monitor row
            // falls back to Display 1.
            Assert.DoesNotContain(Host.TakeLog(), line => line.StartsWith("Error"));
            OpenSettings(1);
            Assert.Equal("Monitor | Display 1 (0)", Rows()[0]);
        }

        [Fact]
        public void MaxFpsIsAppliedSavedAndReappliedAtStart()
        {
            // The frame-rate cap starts at 120.
            Assert.Equal(120, Application.targetFrameRate);
            OpenSettings();
            Press("Down");
            // One Right from 120 FPS chooses Unlimited, which sets targetFrameRate to -1, and
            // Restart applies it again.
            Press("Right");
            Assert.Equal(-1, Application.targetFrameRate);
            Assert.Equal("Max FPS | Unlimited", Rows()[1]);

            Restart();
            Assert.Equal(-1, Application.targetFrameRate);
        }

        [Fact]
        public void SpeedSlidersSaveTheirShareAndMapItIntoTheRange()
        {
            // The controller speed is 2 before any input.
            Assert.Equal(2f, Get<ControllerSpeed>().GetCurrentSpeed());
            OpenSettings(2);
            // On the Controls page the Mouse speed row is selected, and one Right puts its saved
            // share at 0.5.
            Press("Right");
            Assert.Equal(0.5f, Get<MouseSpeed>().GetCurrentSpeedNormalized());
            // Holding Right for 0.25 s raises the share stored under mouse-speed to between 0.7
            // and 0.8. The speed is Lerp(1, 5, share), so a share of 0.75 gives 4. The label shows
            // the share as a truncated percentage, so 0.756 reads 75%.
            Hold("Right", 0.25f);
            var share = PlayerPrefs.GetFloat("mouse-speed");
            Assert.InRange(share, 0.7f, 0.8f);
            Assert.Equal(Mathf.Lerp(1, 5, share), Get<MouseSpeed>().GetCurrentSpeed());
            Assert.Equal($"Mouse speed | {(int) (share * 100)}%", Rows()[0]);
            // Holding Right longer stops the share at 1.
            Hold("Right", 1f);
            Assert.Equal(1f, PlayerPrefs.GetFloat("mouse-speed"));
        }

        [Fact]
        public void AxisInversionTogglesAreSavedAndUnsavedAxesUseTheirDefaults()
        {
            var axisInversion = Get<AxisInversion>();
            // A multiplier of -1 means the axis is inverted. Controller Y is inverted by default
            // even though it was never saved.
            Assert.Equal(-1, axisInversion.GetCurrentMultiplier(AxisInversionType.YAxisControllerInversion));
            OpenSettings(2);
            // Three Down presses select the Invert mouse X row.
            for (var i = 0; i < 3; i++)
            {
                Press("Down");
            }

            // Right leaves the mouse X toggle Off with multiplier 1. Left turns it On, which gives
            // -1 and stores 1 under the lowercased enum name.
            Press("Right");
            Assert.Equal(1, axisInversion.GetCurrentMultiplier(AxisInversionType.XAxisMouseInversion));
            Press("Left");
            Assert.Equal("Invert mouse X | On", Rows()[3]);
            Assert.Equal(-1, axisInversion.GetCurrentMultiplier(AxisInversionType.XAxisMouseInversion));
            Assert.Equal(1, PlayerPrefs.GetInt("axis-inversion.xaxismouseinversion"));
            // Mouse Y has not been saved and keeps its default multiplier of 1.
            Assert.Equal(1, axisInversion.GetCurrentMultiplier(AxisInversionType.YAxisMouseInversion));
        }

        [Fact]
        public void VolumeSlidersApplyToTheirMixerGroup()
        {
            OpenSettings(3);
            // On Audio the Music row is selected. Holding Left for 0.5 s takes Music to about half
            // and leaves Effects at 1.
            Hold("Left", 0.5f);
            var music = SoundAccess.GetInstance().RetrieveVolume("Music");
            Assert.InRange(music, 0.45f, 0.55f);
            Assert.Equal(1f, SoundAccess.GetInstance().RetrieveVolume("Effects"));
            Press("Down");
            // Holding Left for 2 s on Effects stops its volume at 0. Both labels show the volume
            // as a truncated percentage.
            Hold("Left", 2f);
            Assert.Equal(new[] { $"Music volume | {(int) (music * 100)}%", "Effects volume | 0%" }, Rows());
        }

        [Fact]
        public void BorderButtonsTintPerStateAndTellTheirChildren()
        {
            OpenSettings();
            // The Previous button of the selected Language row is not interactable while English,
            // the first option, is chosen. Its outer and inner borders then have alphas of 0.3 and
            // 0.1.
            var previous = Host.Find("Option Previous");
            var images = previous.GetComponent<BorderButtonImages>();
            Assert.False(previous.GetComponent<BorderButton>().interactable);
            Assert.Equal(new[] { 0.3f, 0.1f }, new[] { images.outerBorder.color.a, images.innerBorder.color.a });
            var child = new GameObject("Glow").AddComponent<Glow>();
            child.transform.SetParent(previous.transform);

            // Right selects German, which enables Previous. The borders go to alphas of 1 and 0.5,
            // the outer border takes the red channel of the button's normal color, and the child
            // Glow is told it is interactable.
            Press("Right");
            Assert.Equal(new[] { 1f, 0.5f }, new[] { images.outerBorder.color.a, images.innerBorder.color.a });
            Assert.Equal(images.GetComponent<BorderButton>().colors.normalColor.r, images.outerBorder.color.r);
            Assert.True(child.Interactable);
            // Left returns to English, which disables Previous again. The child is told so, and
            // the outer border's red channel becomes 0.78.
            Press("Left");
            Assert.False(child.Interactable);
            Assert.Equal(0.78f, images.outerBorder.color.r);
        }

        /// <summary>
        /// A child component that records the last state its parent button reported. fadeTime is
        /// ignored.
        /// </summary>
        private class Glow : MonoBehaviour, IReactOnButtonDisable
        {
            public bool Interactable;

            public void SetAsNonInteractable(float fadeTime)
            {
                Interactable = false;
            }

            public void SetAsInteractable(float fadeTime)
            {
                Interactable = true;
            }
        }
    }
}
