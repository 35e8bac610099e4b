using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TornefenTimer
{
    /// <summary>
    /// Counts up, or down from allLength when isCountdown is set. Reaching allLength (when it
    /// is above 0) stops it and runs endAction.
    /// </summary>
    public class Timer : MonoBehaviour
    {
        /// <summary>
        /// Counts down: currentTime is then the time left.
        /// </summary>
        public bool isCountdown;
        /// <summary>
        /// Length in seconds; 0 means no end.
        /// </summary>
        public int allLength;
        /// <summary>
        /// Optional label that shows the time in whole seconds.
        /// </summary>
        public Text timeText;
        public UnityAction endAction;

        private float elapsed;
        private bool running;

        /// <summary>
        /// Seconds counted, or for a countdown the seconds left.
        /// </summary>
        public float currentTime => isCountdown ? Mathf.Max(allLength - elapsed, 0) : elapsed;

        /// <summary>
        /// Starts or resumes; a start of 0 or more sets the time counted so far, -1 keeps it.
        /// </summary>
        public void StartTime(float start)
        {
            if (start >= 0) elapsed = start;
            running = true;
            Show();
        }

        public void PauseTime()
        {
            running = false;
        }

        public void ResetTimer(bool autoStart, float start)
        {
            elapsed = start;
            running = autoStart;
            Show();
        }

        private void Update()
        {
            if (!running) return;
            elapsed += Time.deltaTime;
            if (allLength > 0 && elapsed >= allLength)
            {
                elapsed = allLength;
                running = false;
                Show();
                endAction?.Invoke();
                return;
            }
            Show();
        }

        private void Show()
        {
            // A countdown shows the seconds it has started (9.5 left shows 10); counting up shows
            // the whole seconds done.
            if (timeText) timeText.text = (isCountdown ? Mathf.CeilToInt(currentTime - 0.001f) : Mathf.FloorToInt(currentTime + 0.001f)).ToString();
        }
    }
}
