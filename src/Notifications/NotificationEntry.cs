/*
 * Shows one Notification on screen and removes itself when it expires. Apply fills both text
 * fields and starts two coroutines that run side by side. The first fades the wrapper in, waits
 * the duration, fades it out, waits for the fade animation to finish and then destroys the
 * GameObject. The second grows the progress bar's X scale linearly from 0 to 1 over the same
 * duration.
 */
namespace Gallenia.SimpleUiKit.Core.Notifications
{
    using System.Collections;
    using Gallenia.SimpleCoroutines;
    using Gallenia.SimpleUiKit.Core.Simple_UI_Element;
    using TMPro;
    using UnityEngine;

    public class NotificationEntry : MonoBehaviour
    {
        [SerializeField]
        private TMP_Text title;

        [SerializeField]
        private TMP_Text description;

        [SerializeField]
        private SimpleUiElement animationWrapper;

        [SerializeField]
        private Transform progressBar;

        private Notification _notification;

        public void Apply(Notification notification)
        {
            _notification = notification;
            title.text = notification.Title;
            description.text = notification.Description;
            StartCoroutine(ManageLifecycle(notification.Duration));
            StartCoroutine(Coroutines.AsynchronousLerpValue(SetProgressBarXScale, 0f, 1f, notification.Duration, MappingFunctionType.LINEAR));
        }

        private IEnumerator ManageLifecycle(float duration)
        {
            animationWrapper.FadeInFromLeft();
            // Real-time wait, so the entry still expires on schedule when Time.timeScale is 0.
            yield return new WaitForSecondsRealtime(duration);
            animationWrapper.FadeOutToLeft();
            yield return new WaitForSecondsRealtime(animationWrapper.GetTotalAnimationTime());
            Destroy(gameObject);
        }

        private void SetProgressBarXScale(float xScale)
        {
            progressBar.localScale = new Vector3(xScale, 1, 1);
        }

        public Notification GetNotification()
        {
            return _notification;
        }
    }
}
