/*
 * Plays a video from a URL on a VideoPlayer added in Awake, and hands the caller a new
 * RenderTexture once preparation completes. Timed events queued with AddCallBack are checked each
 * frame during playback and sent out through APIManager, and an event can pause playback until
 * Resume is called. PlayerVideo clears the queue, so events for each video must be added after
 * PlayerVideo is called.
 */
using System;
using System.Collections.Generic;
using Com.Mimedor.Unity.Core;
using UnityEngine;
using UnityEngine.Video;

namespace IMonkeyCourseWare.Video
{
    public class VideoPlayerManager : XSingleton<VideoPlayerManager>
    {
        private VideoPlayer _videoPlayer;

        public void PlayerVideo(object state, string path, Action<object, RenderTexture> preCompleted,
            Action<object> finished)
        {
            print("URL:" + path);
            _videoPlayer.url = path;
            _videoPlayer.Prepare();
            this._state = state;
            _actionPreCompleted = preCompleted;
            _videoPlayer.prepareCompleted -= VideoPlayerOnprepareCompleted;
            _videoPlayer.prepareCompleted += VideoPlayerOnprepareCompleted;
            _onfinished = finished;
            _events.Clear();
        }

        private Action<object, RenderTexture> _actionPreCompleted;
        private Action<object> _onfinished;
        private object _state;

        [Serializable]
        public class EventKeyOfTime
        {
            public Int32 EventId { get; set; }
            public float EventTime { get; set; }
            public Boolean NeedPause { get; set; }
        }
        /// <summary>
        /// Only the head is checked, so events must be enqueued in ascending time order. An earlier
        /// event queued behind a later one waits until the later one fires.
        /// </summary>
        private readonly Queue<EventKeyOfTime> _events = new Queue<EventKeyOfTime>();

        private void VideoPlayerOnprepareCompleted(VideoPlayer source)
        {
            if (source.targetTexture)
            {
                Destroy(source.targetTexture);
            }

            // Sized to the prepared video's width and height with a 32-bit depth buffer, replacing
            // the texture destroyed above.
            source.targetTexture = new RenderTexture((Int32)source.width, (Int32)source.height, 32);
            source.Play();
            _actionPreCompleted?.Invoke(_state,source.targetTexture);
        }

        protected override void Awake()
        {
            base.Awake();
            _videoPlayer = this.gameObject.AddComponent<VideoPlayer>();
            // When playback reaches the end, reports the state given to the latest PlayerVideo
            // call.
            _videoPlayer.loopPointReached += source => _onfinished?.Invoke(_state);
        }

        protected override void Update()
        {
            base.Update();
            if (_events.Count <= 0)
            {
                return;
            }

            if (!_videoPlayer.isPlaying)
            {
                return;
            }

            if (!(_videoPlayer.time >= _events.Peek().EventTime))
            {
                return;
            }

            // At most one event fires per frame, so two events due at the same time fire on
            // successive frames.
            var dueEvent=_events.Dequeue();
            FireEvent(dueEvent);
            if (dueEvent.NeedPause)
            {
                _videoPlayer.Pause();
            }
        }

        public void Resume()
        {
            _videoPlayer.Play();
        }

        public void AddCallBack(Int32 id, float time, Boolean pause)
        {
            _events.Enqueue(new EventKeyOfTime(){ EventId = id, EventTime = time, NeedPause = pause});
        }

        private void FireEvent(EventKeyOfTime eventKeyOfTime)
        {
            // Sends the event id as a JSON string field, so id 7 becomes {"id":"7"}.
            XSingleton<APIManager>.TryGet().Item2.TryToResponse("mk.onAddEvents",
                "{\"id\":\"" + eventKeyOfTime.EventId + "\"}", -1);
        }

        public void SeekToTime(float time)
        {
            _videoPlayer.time = time;
        }
    }
}
