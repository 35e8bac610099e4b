// Stand-in for UnityEngine.Playables: a timeline asset's outputs (one binding a track) and the PlayableDirector that plays it
// for the asset's duration, with its scene bindings.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Playables
{
    public struct PlayableBinding
    {
        public string streamName { get; internal set; }
        /// <summary>The track: the key a director binds a scene object to.</summary>
        public Object sourceObject { get; internal set; }
    }

    /// <summary>A timeline: its tracks (by name, in order) and its length in seconds, read from its .asset file.</summary>
    public partial class PlayableAsset : ScriptableObject
    {
        [SerializeField] string[] m_Tracks = Array.Empty<string>();
        [SerializeField] double m_Duration;
        [NonSerialized] Object[] _trackObjects;

        public virtual double duration => m_Duration;

        public virtual IEnumerable<PlayableBinding> outputs
        {
            get
            {
                _trackObjects ??= m_Tracks.Select(t => (Object)new Track { name = t }).ToArray();
                return _trackObjects.Select(t => new PlayableBinding { streamName = t.name, sourceObject = t }).ToArray();
            }
        }

        sealed class Track : ScriptableObject { }
    }

    public partial class PlayableDirector : MonoBehaviour
    {
        [SerializeField] PlayableAsset m_PlayableAsset;
        [NonSerialized] readonly Dictionary<Object, Object> _bindings = new Dictionary<Object, Object>();
        [NonSerialized] bool _playing;

        public event Action<PlayableDirector> stopped;

        public PlayableAsset playableAsset { get => m_PlayableAsset; set => m_PlayableAsset = value; }
        public double time { get; set; }

        public void SetGenericBinding(Object key, Object value)
        {
            if (key is null) return;
            _bindings[key] = value;
        }

        public Object GetGenericBinding(Object key) => key is not null && _bindings.TryGetValue(key, out var v) ? v : null;

        /// <summary>Plays on from its time until the asset's end or Stop.</summary>
        public void Play()
        {
            if (!_playing) _playing = playableAsset;
        }

        /// <summary>Ends playback, back to time 0, and raises stopped.</summary>
        public void Stop()
        {
            if (!_playing) return;
            _playing = false;
            time = 0;
            stopped?.Invoke(this);
        }

        void Update()
        {
            if (!_playing) return;
            time += Time.deltaTime;
            if (time + 1e-6 >= playableAsset.duration) Stop();
        }
    }
}
