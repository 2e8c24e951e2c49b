/*
 * Shows notifications as prefab instances created as children of this transform, with a cap on how
 * many are on screen at once. Show creates one immediately when below maxCountAtTheSameTime;
 * otherwise it queues it, or drops it if shouldQueue is false. Update moves at most one queued
 * notification on screen per frame while a slot is free. The child count of this transform is the
 * live count, so a slot frees only when a child leaves. ShowUnique skips a notification whose
 * title and description match one already shown or queued.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Gallenia.SimpleTools.Transform_Handling;
using UnityEngine;
using Zenject;

namespace Gallenia.SimpleUiKit.Core.Notifications
{
    public class Notifications : MonoBehaviour
    {
        [SerializeField] private GameObject notificationPrefab;
        [SerializeField] private int maxCountAtTheSameTime;
        [SerializeField] private bool createTestNotificationsEveryFewSeconds;

        [Inject] private DiContainer _diContainer;

        /// <summary>
        /// FIFO queue of notifications waiting for a free slot.
        /// </summary>
        private List<Notification> _notificationQueue;
        /// <summary>
        /// May contain destroyed entries; they are pruned lazily before use.
        /// </summary>
        private List<NotificationEntry> _notificationEntries;

        private void Start()
        {
            _notificationQueue = new List<Notification>();
            _notificationEntries = new List<NotificationEntry>();
            // Removes any children already present so the on-screen count starts at zero.
            ChildDeleter.DeleteAllChildren(transform);

            if (createTestNotificationsEveryFewSeconds)
            {
                StartCoroutine(CreateTestNotificationsEveryFewSeconds());
            }
        }

        private IEnumerator CreateTestNotificationsEveryFewSeconds()
        {
            // Uses scaled time, so test notifications pause while the time scale is zero.
            yield return new WaitForSeconds(1);
            while (true)
            {
                Show("Test", "This is a test notification.");
                yield return new WaitForSeconds(5);
            }
        }

        private void Update()
        {
            // Example: with a cap of 3, three children and two queued items, nothing happens until
            // a child leaves; the queued items then appear one per frame.
            if (_notificationQueue.Count > 0 && transform.childCount < maxCountAtTheSameTime)
            {
                CreateNotification(_notificationQueue[0]);
                _notificationQueue.RemoveAt(0);
            }
        }

        /// <summary>
        /// Duration defaults to 3 when not given.
        /// </summary>
        public void Show(string title, string description, float duration = 3f)
        {
            Show(new Notification(title, description, duration));
        }

        public void Show(Notification notification, bool shouldQueue = true)
        {
            // A cap of 0 or less queues everything, and nothing is ever shown because Update's
            // check can't pass either.
            if (transform.childCount >= maxCountAtTheSameTime)
            {
                if (shouldQueue)
                {
                    _notificationQueue.Add(notification);
                }

                return;
            }

            CreateNotification(notification);
        }

        /// <summary>
        /// Duplicates are matched on Title and Description only; duration is ignored.
        /// </summary>
        public void ShowUnique(Notification notification, bool shouldQueue = true)
        {
            // Pruning first means destroyed entries don't block showing the same notification
            // again.
            RemoveDeadNotificationEntries();

            var alreadyShowing = _notificationEntries.Any(n =>
                n.GetNotification().Title == notification.Title &&
                n.GetNotification().Description == notification.Description);

            if (alreadyShowing)
            {
                return;
            }

            var alreadyQueued = _notificationQueue.Any(n =>
                n.Title == notification.Title && n.Description == notification.Description);

            if (alreadyQueued)
            {
                return;
            }

            Show(notification, shouldQueue);
        }

        public void ClearAllNotifications()
        {
            ChildDeleter.DeleteAllChildren(transform);
            // Replaces the queue, so pending notifications are discarded.
            _notificationQueue = new List<Notification>();
        }

        private void CreateNotification(Notification notification)
        {
            // The prefab is instantiated through the container so the entry gets its injections.
            // It is parented here, which raises childCount at once.
            var notificationEntry =
                _diContainer.InstantiatePrefabForComponent<NotificationEntry>(notificationPrefab, transform);
            notificationEntry.Apply(notification);

            _notificationEntries.Add(notificationEntry);

            RemoveDeadNotificationEntries();
        }

        private void RemoveDeadNotificationEntries()
        {
            // Unity's bool check drops entries whose component or GameObject has been destroyed.
            _notificationEntries =
                _notificationEntries.Where(n => n && n.gameObject).ToList();
        }
    }
}
