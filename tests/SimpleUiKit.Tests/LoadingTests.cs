/*
 * Follows the loading screen through both of its load calls on the host's clock. Each test starts
 * a call, advances time in steps and checks, between steps, the scene list, the time scale, the
 * icon's fill, the music volume and which objects exist. The second test holds the load back with
 * its predicate until the test flips it, and then checks that the extra bindings reached the
 * container made by the loaded scene's context.
 */
using System.Collections.Generic;
using Gallenia.SimpleAudioSolution.Emitter;
using Gallenia.SimpleUiKit.Core.Loading_Screen;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Zenject;

namespace SimpleUiKit.Tests
{
    public class LoadingTests : KitTest
    {
        [Fact]
        public void FadeInAndLoadSwapsTheScenesBehindTheLoadingScreenWithTimePaused()
        {
            var loading = LoadingScreen.Instance;
            var icon = loading.GetComponentInChildren<Image>(true);
            var started = 0;
            // Counts the handler's calls, so the check below shows the event fired exactly once,
            // and that it did so during the call itself.
            loading.LoadingHasStarted += () => started++;

            loading.FadeInAndLoad("Title", new List<string> { "Game" });
            Assert.Equal(1, started);
            // Time is already paused as the call returns, before any time has been run.
            Assert.Equal(0f, Time.timeScale);
            Assert.Null(Host.Find("Company"));
            Assert.Null(Host.Find("Version"));
            Host.RunSeconds(1.3f);
            // The range leaves slack around half a fill, since the host advances time in frames.
            Assert.InRange(icon.fillAmount, 0.45f, 0.55f);
            Assert.Equal(new List<string> { "UI", "Title" }, loading.GetAllLoadedSceneNames());

            Host.RunSeconds(2f);
            Assert.Equal(new List<string> { "Title", "Game" }, loading.GetAllLoadedSceneNames());
            Assert.Equal(1f, Time.timeScale);
            Assert.True(loading.IsHidden());
            Assert.False(loading.gameObject.activeSelf);
            Assert.True(loading.IsSceneLoaded("Game"));
            Assert.Equal("Game", loading.GetLoadedSceneWithName("Game").name);
            Assert.Equal("", loading.GetLoadedSceneWithName("Credits").name);
            Assert.NotNull(Host.Find("Game HUD"));
            Assert.NotNull(Host.Find("Company"));
        }

        [Fact]
        public void UnloadAndLoadWaitsForCanStartLoadingAndHandsOnExtraBindings()
        {
            var loading = LoadingScreen.Instance;
            var music = Get<SoundEmitter>();
            var canStart = false;
            DiContainer boundInto = null;
            // The predicate keeps the swap from starting while it returns false, and the bindings
            // callback records the container it is handed.
            loading.FadeInAndUnloadAndLoad(new List<string> { "Title" }, new List<string> { "Game" }, () => canStart,
                c => boundInto = c);
            Host.RunSeconds(0.25f);
            Assert.InRange(music.GetVolume(), 0.01f, 0.99f);
            Host.RunSeconds(0.75f);
            // After one second the music has faded out fully, yet while canStart is false the
            // Title scene stays loaded and the icon's fill stays at zero.
            Assert.Equal(0f, music.GetVolume());
            Assert.True(loading.IsSceneLoaded("Title"));
            Assert.Equal(0f, loading.GetComponentInChildren<Image>().fillAmount);

            canStart = true;
            Host.RunSeconds(0.1f);
            Assert.False(loading.IsSceneLoaded("Title"));
            Assert.Null(Host.Find("Game HUD"));
            Host.RunSeconds(3.5f);
            // The recorded container is the one the Game scene's SceneContext made at its Awake,
            // which ZenjectSceneLoader hands the bindings to by scene name.
            Assert.Same(Host.Find("Game").GetComponent<SceneContext>().Container, boundInto);
            Assert.True(loading.IsHidden());
            Assert.NotNull(Host.Find("Game HUD"));

            // Called with no predicate and no bindings, the swap back runs straight through within
            // the 3.5 seconds.
            loading.FadeInAndUnloadAndLoad(new List<string> { "Game" }, new List<string> { "Title" });
            Host.RunSeconds(3.5f);
            Assert.Null(Host.Find("Game HUD"));
            Assert.True(loading.IsSceneLoaded("Title"));
        }
    }
}
