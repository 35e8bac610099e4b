// Stand-in for UnityEngine.Video.VideoPlayer: plays a blank picture whose length and size come from the video file's
// own header (an MP4's mvhd and tkhd boxes); its clock moves with the frames.
using System;
using System.Buffers.Binary;
using System.IO;
using System.Text;

namespace UnityEngine.Video
{
    public partial class VideoPlayer : MonoBehaviour
    {
        public delegate void EventHandler(VideoPlayer source);

        public event EventHandler prepareCompleted;
        public event EventHandler loopPointReached;

        [SerializeField] string m_Url;
        [NonSerialized] double _length, _time;
        [NonSerialized] bool _preparing, _prepared, _playing, _playWhenPrepared;

        public string url { get => m_Url; set { m_Url = value; _prepared = _preparing = _playing = false; _time = 0; } }
        public RenderTexture targetTexture { get; set; }
        public uint width { get; private set; }
        public uint height { get; private set; }
        public bool isPlaying => _playing;

        /// <summary>Seconds into the video; set to seek (kept within the video).</summary>
        public double time { get => _time; set => _time = Math.Clamp(value, 0, _length); }

        /// <summary>Reads the video's header; prepareCompleted follows on the next frame.</summary>
        public void Prepare()
        {
            if (_prepared || _preparing) return;
            var path = url != null && url.Contains("://") ? new Uri(url).LocalPath : url;
            try
            {
                using var file = File.OpenRead(path);
                if (!Mp4.TryRead(file, out _length, out var w, out var h)) throw new InvalidDataException("no mvhd/tkhd header");
                width = w; height = h;
                _preparing = true;
            }
            catch (Exception e) { Debug.LogError($"VideoPlayer cannot play url {url}: {e.Message}"); }
        }

        public void Play()
        {
            if (_prepared) _playing = true;
            else { _playWhenPrepared = true; Prepare(); }
        }

        public void Pause() => _playing = false;

        void Update()
        {
            if (_preparing)
            {
                _preparing = false;
                _prepared = true;
                prepareCompleted?.Invoke(this);
                if (_playWhenPrepared) { _playWhenPrepared = false; _playing = true; }
                return;
            }
            if (!_playing) return;
            _time = Math.Min(_time + Time.deltaTime, _length);
            if (_time < _length) return;
            _playing = false; // not looping: playback stops at the end
            loopPointReached?.Invoke(this);
        }

        internal override string DumpInfo() => _prepared ? $"[video {Path.GetFileName(url)} {_time:0.0}/{_length:0.0}s {(_playing ? "playing" : "paused")}]" : null;
    }

    /// <summary>The MP4 (ISO base media) header: duration from moov/mvhd, picture size from the first moov/trak/tkhd that has one.</summary>
    internal static class Mp4
    {
        /// <summary>Skips the top-level boxes (the media data is not read) up to moov, and reads that one.</summary>
        internal static bool TryRead(Stream stream, out double length, out uint width, out uint height)
        {
            length = 0; width = height = 0;
            var head = new byte[16];
            while (stream.Read(head, 0, 8) == 8)
            {
                long size = BinaryPrimitives.ReadUInt32BigEndian(head);
                int headSize = 8;
                if (size == 1 && stream.Read(head, 8, 8) == 8) { size = (long)BinaryPrimitives.ReadUInt64BigEndian(head.AsSpan(8)); headSize = 16; }
                else if (size == 0) size = stream.Length - stream.Position + 8;
                if (size < headSize) return false;
                if (Encoding.ASCII.GetString(head, 4, 4) != "moov") { stream.Seek(size - headSize, SeekOrigin.Current); continue; }
                var moov = new byte[size - headSize];
                return stream.ReadAtLeast(moov, moov.Length, false) == moov.Length && TryReadMoov(moov, out length, out width, out height);
            }
            return false;
        }

        static bool TryReadMoov(byte[] file, out double length, out uint width, out uint height)
        {
            length = 0; width = height = 0;
            bool hasLength = false;
            foreach (var (type, start, end) in Boxes(file, 0, file.Length))
            {
                int v = file[start];
                if (type == "mvhd")
                {
                    int at = start + (v == 1 ? 20 : 12); // after version/flags and the creation and modification times
                    uint scale = BinaryPrimitives.ReadUInt32BigEndian(file.AsSpan(at));
                    ulong duration = v == 1 ? BinaryPrimitives.ReadUInt64BigEndian(file.AsSpan(at + 4)) : BinaryPrimitives.ReadUInt32BigEndian(file.AsSpan(at + 4));
                    length = scale == 0 ? 0 : (double)duration / scale;
                    hasLength = true;
                }
                else if (type == "trak" && width == 0)
                {
                    var tkhd = Find(file, start, end, "tkhd");
                    if (tkhd.start < 0) continue;
                    int at = tkhd.start + (file[tkhd.start] == 1 ? 88 : 76); // width and height, 16.16 fixed point, end the box
                    width = BinaryPrimitives.ReadUInt32BigEndian(file.AsSpan(at)) >> 16;
                    height = BinaryPrimitives.ReadUInt32BigEndian(file.AsSpan(at + 4)) >> 16;
                }
            }
            return hasLength && width > 0 && height > 0;
        }

        static (int start, int end) Find(byte[] file, int from, int to, string type)
        {
            foreach (var b in Boxes(file, from, to))
                if (b.type == type) return (b.start, b.end);
            return (-1, -1);
        }

        /// <summary>The boxes between from and to: type and content range (size 1 = 64-bit size, 0 = to the end).</summary>
        static System.Collections.Generic.IEnumerable<(string type, int start, int end)> Boxes(byte[] file, int from, int to)
        {
            for (int at = from; at + 8 <= to;)
            {
                long size = BinaryPrimitives.ReadUInt32BigEndian(file.AsSpan(at));
                int head = 8;
                if (size == 1) { size = (long)BinaryPrimitives.ReadUInt64BigEndian(file.AsSpan(at + 8)); head = 16; }
                else if (size == 0) size = to - at;
                if (size < head || at + size > to) yield break;
                yield return (Encoding.ASCII.GetString(file, at + 4, 4), at + head, (int)(at + size));
                at += (int)size;
            }
        }
    }
}
