/*
 * Plain data for one notification: a title, a description and a display time in seconds, which
 * NotificationEntry waits out in real time. The fields stay public and mutable after construction.
 */
namespace Gallenia.SimpleUiKit.Core.Notifications
{
    using Gallenia.SimpleLocalization.Unity.Core;

    public class Notification
    {
        public string Title;
        public string Description;
        public float Duration;

        public Notification(string title, string description, float duration)
        {
            Title = title;
            Description = description;
            Duration = duration;
        }
    }
}
