/*
 * Checks the kit's visual feedback: the underlines and highlights that move with the selection,
 * panels that slide or fade, dialog show and close events, pulsing decorations, the company and
 * version labels, and the static test for whether a screen point lies inside a canvas. The tests
 * read x scale, CanvasGroup alpha and RectTransform anchors at chosen simulated times. A value
 * partway between its ends means an animation is running, and an exact end value means the change
 * was applied at once or has finished.
 */
using System.Collections.Generic;
using System.Linq;
using Gallenia.SimpleUiKit.Core.Loading_Screen;
using Gallenia.SimpleUiKit.Core.Menu;
using Gallenia.SimpleUiKit.Core.Other;
using Gallenia.SimpleUiKit.Core.Save_Slot_Selection;
using Gallenia.SimpleUiKit.Core.Settings.Visual_Elements;
using UnityEngine;
using Xunit;

namespace SimpleUiKit.Tests
{
    public class SelectionAndDecorationTests : KitTest
    {
        /// <summary>
        /// Underlines grow and shrink along x, so only the x scale is read.
        /// </summary>
        private static float ScaleX(string name) => Host.Find(name).transform.localScale.x;

        /// <summary>
        /// Assumes the named object has a CanvasGroup, and fails with a null reference if it does
        /// not.
        /// </summary>
        private static float Alpha(string name) => Host.Find(name).GetComponent<CanvasGroup>().alpha;

        [Fact]
        public void SelectEffectsApplyAtOnceOrAnimateAndPlayTheSelectSound()
        {
            // When the menu opens, the first entry's underline is already at full width, with no
            // animation.
            Press("Menu");
            Assert.Equal(new[] { 1f, 0f }, new[] { ScaleX("Continue Underline"), ScaleX("Settings Underline") });
            Assert.False(IsDim("Continue Label"));
            Host.TakeLog();

            // Halfway through the roughly 0.1 s transition both underlines are partway, the new
            // one growing and the old one shrinking. After 0.15 s in total they sit exactly at 0
            // and 1.
            Press("Down", 0.05f);
            Assert.InRange(ScaleX("Settings Underline"), 0.1f, 0.99f);
            Assert.InRange(ScaleX("Continue Underline"), 0.01f, 0.9f);
            AssertLogged("Sound played: ui.select");
            Host.RunSeconds(0.1f);
            Assert.Equal(new[] { 0f, 1f }, new[] { ScaleX("Continue Underline"), ScaleX("Settings Underline") });
            Assert.True(IsDim("Continue Label"));

            Press("Back");
            // Back returns to the slot screen, where the selected slot 1 Select highlight is fully
            // opaque.
            Assert.Equal(1f, Alpha("Slot 1 Select Highlight"));
            Host.PointerEnter(Host.Find("Slot 3 Delete Label"));
            Host.RunSeconds(0.05f);
            Assert.InRange(Alpha("Slot 3 Delete Highlight"), 0.1f, 0.99f);
            Host.RunSeconds(0.1f);
            Assert.Equal(new[] { 0f, 1f }, new[] { Alpha("Slot 1 Select Highlight"), Alpha("Slot 3 Delete Highlight") });
            // A pointer down on another button leaves the Slot 3 Delete highlight at full alpha in
            // the same frame.
            Host.PointerDown(Host.Find("Slot 1 Select"));
            Assert.Equal(1f, Alpha("Slot 3 Delete Highlight"));
        }

        [Fact]
        public void PanelsSlideFromTheirSideReportTheirTimeAndDialogsRaiseTheirEvents()
        {
            var dialog = Get<SettingsDialog>();
            var shown = 0;
            var closed = 0;
            dialog.onShow.AddListener(() => shown++);
            dialog.onClose.AddListener(() => closed++);
            // 0.35 s is the total animation time the dialog reports, checked to three decimals.
            Assert.Equal(0.35f, dialog.GetTotalAnimationTime(), 3);

            Get<MenuCanvas>().Show();
            Host.RunSeconds(0.05f);
            var rect = Get<MenuCanvas>().GetComponent<RectTransform>();
            // At 0.05 s the menu canvas is still entering from the left, so anchorMin.x is
            // slightly negative. After the slide it spans anchors 0 to 1.
            Assert.InRange(rect.anchorMin.x, -0.1f, -0.001f);
            Host.RunSeconds(0.5f);
            Assert.Equal(new[] { 0f, 1f }, new[] { rect.anchorMin.x, rect.anchorMax.x });

            dialog.Show();
            Host.RunSeconds(0.5f);
            dialog.Close();
            // Each event has fired once right after Close, before the 0.5 s fade-out runs, so
            // onClose is raised when the close starts.
            Assert.Equal(new[] { 1, 1 }, new[] { shown, closed });
            Host.RunSeconds(0.5f);
            Assert.True(dialog.IsHidden());

            // FadeOutToRight moves the anchors to the right. HideImmediate then hides the menu at
            // once, and 0.5 s later its anchors are back at 0 and it is still hidden, so the
            // stopped slide does not show it again.
            Get<Menu>().FadeOutToRight();
            Host.RunSeconds(0.1f);
            Assert.True(Get<Menu>().GetComponent<RectTransform>().anchorMin.x > 0.01f);
            Get<Menu>().HideImmediate();
            Assert.True(Get<Menu>().IsHidden());
            Host.RunSeconds(0.5f);
            Assert.Equal(0f, Get<Menu>().GetComponent<RectTransform>().anchorMin.x);
            Assert.True(Get<Menu>().IsHidden());
        }

        [Fact]
        public void DecorationsPulseAndTheLabelsNameTheApplication()
        {
            Assert.Equal("© Example Studio", Text("Company"));
            Assert.Equal("1.0.0", Text("Version"));
            // Loading the Game scene, which takes 3.5 s of simulated time, brings up the pause
            // hint and the attention circle.
            LoadingScreen.Instance.FadeInAndUnloadAndLoad(new List<string> { "Title" }, new List<string> { "Game" });
            Host.RunSeconds(3.5f);

            var circle = Get<AttentionCircle>().GetComponent<RectTransform>();
            var pulse = Host.Find("Pause Hint").transform;
            var scales = new List<float>();
            var widths = new List<float>();
            // 200 frames sample both decorations. The hint's scale swings between about 0.95 and
            // 1.05, and the circle's anchor width peaks at 0.4 and at times falls below 0.22.
            for (var i = 0; i < 200; i++)
            {
                Host.RunFrame();
                scales.Add(pulse.localScale.x);
                widths.Add(circle.anchorMax.x - circle.anchorMin.x);
            }

            Assert.InRange(scales.Min(), 0.949f, 0.96f);
            Assert.InRange(scales.Max(), 1.04f, 1.051f);
            Assert.InRange(widths.Max(), 0.39f, 0.401f);
            Assert.Contains(widths, w => w < 0.22f);

            var attentionCircle = Get<AttentionCircle>();
            // Disabling and re-enabling the circle with singlePulse set leaves its width frozen
            // over the next 1.5 s.
            attentionCircle.singlePulse = true;
            attentionCircle.enabled = false;
            attentionCircle.enabled = true;
            var stopped = circle.anchorMax.x - circle.anchorMin.x;
            Host.RunSeconds(1.5f);
            Assert.Equal(stopped, circle.anchorMax.x - circle.anchorMin.x);
            // SinglePulse runs one pulse: 0.5 s in, the width is between 0.3 and 0.39, and after
            // the pulse it settles back at 0.4.
            attentionCircle.SinglePulse();
            Host.RunSeconds(0.5f);
            Assert.InRange(circle.anchorMax.x - circle.anchorMin.x, 0.3f, 0.39f);
            Host.RunSeconds(1.5f);
            Assert.Equal(0.4f, circle.anchorMax.x - circle.anchorMin.x, 3);
        }

        [Fact]
        public void APointIsInSightOnlyInFrontOfTheCameraAndInsideTheCanvas()
        {
            // A 200 x 100 canvas at scale 2 covers the screen area from 0 to 400 in x and 0 to 200
            // in y.
            var canvas = new GameObject("Canvas").GetComponent<RectTransform>();
            canvas.sizeDelta = new Vector2(200, 100);
            canvas.localScale = new Vector3(2, 2, 1);
            // The corner point (400, 200) with z 0 counts as inside, so the edges are inclusive
            // and z 0 counts as in front. x 401 and y -1 fall outside the canvas, and z -1 lies
            // behind the camera.
            Assert.True(UiElementThatFollows3DObject.IsInFrontOfCameraAndInSight(canvas, new Vector3(400, 200, 0)));
            Assert.False(UiElementThatFollows3DObject.IsInFrontOfCameraAndInSight(canvas, new Vector3(401, 10, 1)));
            Assert.False(UiElementThatFollows3DObject.IsInFrontOfCameraAndInSight(canvas, new Vector3(10, -1, 1)));
            Assert.False(UiElementThatFollows3DObject.IsInFrontOfCameraAndInSight(canvas, new Vector3(10, 10, -1)));
        }
    }
}
