/*
 * Checks the notification list by reading, in child order, the title text of each notification it
 * currently shows. The first test follows the test flag's timed notifications and their progress
 * bar. The second stops that loop and feeds its own, to test the cap on shown notifications, the
 * queue order and ShowUnique. The third loads scenes to see ClearNotificationsOnStart clear the
 * list, or keep it once its isInactive flag is set.
 */
using System.Collections.Generic;
using System.Linq;
using Gallenia.SimpleUiKit.Core.Loading_Screen;
using Gallenia.SimpleUiKit.Core.Notifications;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace SimpleUiKit.Tests
{
    public class NotificationTests : KitTest
    {
        private static string[] Titles()
        {
            var notifications = Get<Notifications>();
            // Each child of the list is one shown notification, and its first TMP_Text holds the
            // title.
            return Enumerable.Range(0, notifications.transform.childCount)
                .Select(i => notifications.transform.GetChild(i).GetComponentInChildren<TMP_Text>().text).ToArray();
        }

        [Fact]
        public void TheTestFlagShowsOneAfterASecondThenEveryFiveSeconds()
        {
            Host.RunSeconds(0.8f);
            Assert.Empty(Titles());
            // Nothing at 0.8 seconds but one notification by 1 second, so the first appears at
            // about one second.
            Host.RunSeconds(0.2f);
            Assert.Equal(new[] { "Test" }, Titles());
            var bar = Host.Find("Progress").transform;
            Host.RunSeconds(1.5f);
            Assert.InRange(bar.localScale.x, 0.45f, 0.55f);
            // By 4.5 seconds the first one has gone, and by 6.1 seconds a second has come, about
            // five seconds after the first.
            Host.RunSeconds(2f);
            Assert.Empty(Titles());
            Host.RunSeconds(1.6f);
            Assert.Equal(new[] { "Test" }, Titles());
        }

        [Fact]
        public void AtMostMaxShowAtOnceTheRestQueueInOrderAndUniqueOnesAreNotRepeated()
        {
            var notifications = Get<Notifications>();
            // Stopping the coroutines keeps the test flag's timed notifications out of the titles
            // checked below.
            notifications.StopAllCoroutines();
            foreach (var title in new[] { "A", "B", "C", "D", "E" })
            {
                notifications.Show(title, "text");
            }

            notifications.Show(new Notification("F", "text", 3f), false);
            notifications.ShowUnique(new Notification("A", "text", 9f));
            notifications.ShowUnique(new Notification("D", "text", 3f));
            notifications.ShowUnique(new Notification("A", "other", 3f));
            Host.RunSeconds(1f);
            // Three show at once out of the five queued, in the order they were given.
            Assert.Equal(new[] { "A", "B", "C" }, Titles());
            Host.RunSeconds(2.5f);
            // When A, B and C expire, D, E and one A follow: F never shows, and of the three
            // ShowUnique calls only one adds a notification.
            Assert.Equal(new[] { "D", "E", "A" }, Titles());

            notifications.ClearAllNotifications();
            // Clearing empties the list at once, without waiting for the notifications to expire.
            Assert.Empty(Titles());
            notifications.Show("G", "text");
            Host.RunSeconds(0.5f);
            Assert.Equal(new[] { "G" }, Titles());
        }

        [Fact]
        public void ClearNotificationsOnStartClearsThemUnlessInactive()
        {
            Get<Notifications>().StopAllCoroutines();
            // The 20-second life outlasts the four seconds run below, so only clearing can remove
            // it.
            Get<Notifications>().Show("Kept", "text", 20f);
            LoadingScreen.Instance.FadeInAndUnloadAndLoad(new List<string>(), new List<string> { "Game" });
            Host.RunSeconds(4f);
            Assert.Empty(Titles());

            Get<Notifications>().Show("Kept", "text", 20f);
            // The handler sets isInactive as each scene loads, and the notification then survives
            // the load.
            SceneManager.sceneLoaded += KeepNotifications;
            LoadingScreen.Instance.FadeInAndUnloadAndLoad(new List<string> { "Game" }, new List<string> { "Game" });
            Host.RunSeconds(4f);
            // Unsubscribing keeps the static event from touching the scenes that later tests load.
            SceneManager.sceneLoaded -= KeepNotifications;
            Assert.Equal(new[] { "Kept" }, Titles());
        }

        private static void KeepNotifications(Scene scene, LoadSceneMode mode)
        {
            Get<ClearNotificationsOnStart>().isInactive = true;
        }
    }
}
