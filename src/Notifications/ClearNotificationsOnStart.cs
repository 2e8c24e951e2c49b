/*
 * On Start, clears all notifications in the injected Notifications service, unless isInactive was
 * ticked in the Inspector.
 */
namespace Gallenia.SimpleUiKit.Core.Notifications
{
    using UnityEngine;
    using Zenject;

    public class ClearNotificationsOnStart : MonoBehaviour
    {
        public bool isInactive;

        [Inject]
        private Notifications _notifications;

        private void Start()
        {
            if (!isInactive)
            {
                _notifications.ClearAllNotifications();
            }
        }
    }
}
