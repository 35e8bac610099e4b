// Stand-in for UnityEngine.AudioSource: plays its clip for the clip's length (scaled by pitch), advanced at the end of
// each frame; nothing is heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class AudioSource : Behaviour
    {
        AudioClip _clip;
        float _volume = 1f, _pitch = 1f;
        bool _loop;
        [NonSerialized] bool _playing, _paused;
        [NonSerialized] float _time;

        static readonly List<AudioSource> _sounding = new List<AudioSource>();

        static AudioSource() { Engine.FrameEnded += Tick; }

        public AudioClip clip { get => _clip; set => _clip = value; }
        public float volume { get => _volume; set => _volume = Mathf.Clamp01(value); }
        public float pitch { get => _pitch; set => _pitch = value; }
        public bool loop { get => _loop; set => _loop = value; }
        /// <summary>Seconds into the clip.</summary>
        public float time { get => _time; set => _time = value; }
        public bool isPlaying => _playing && !_paused;

        /// <summary>Starts the clip from its beginning; without a clip nothing plays.</summary>
        public void Play()
        {
            if (!_clip) return;
            _time = 0f;
            _playing = true;
            _paused = false;
            if (!_sounding.Contains(this)) _sounding.Add(this);
        }

        public void Stop() { _playing = _paused = false; _time = 0f; }
        public void Pause() { if (_playing) _paused = true; }
        public void UnPause() => _paused = false;

        /// <summary>A frame of play for every source that is playing on an active object.</summary>
        static void Tick()
        {
            foreach (var s in _sounding.ToArray())
            {
                if (!s || !s._playing) { _sounding.Remove(s); continue; }
                if (s._paused || !s.isActiveAndEnabled) continue;
                float length = s._clip ? s._clip.length : 0f;
                s._time += Time.deltaTime * s._pitch;
                if (s._time < length - 1e-4f) continue;
                if (s._loop) s._time = length > 0f ? s._time % length : 0f;
                else s.Stop();
            }
        }
    }
}
