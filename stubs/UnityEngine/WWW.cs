// Stand-in for UnityEngine.WWW: downloads a file or http URL in the background; yielded, it waits until done.
using System;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine.Networking;

namespace UnityEngine
{
    public partial class WWW : CustomYieldInstruction, IDisposable
    {
        readonly CancellationTokenSource _cancel = new CancellationTokenSource();
        readonly Task<byte[]> _download;
        Texture2D _texture;

        public WWW(string url)
        {
            this.url = url;
            _download = WebFetch.Get(url, _cancel.Token);
        }

        public string url { get; }

        public bool isDone => _download.IsCompleted;

        public override bool keepWaiting => !isDone;

        /// <summary>Null while loading and after a good download; else what went wrong.</summary>
        public string error => !isDone || _download.IsCompletedSuccessfully ? null
            : _download.IsCanceled ? "Request aborted" : _download.Exception.InnerException.Message;

        /// <summary>A texture of the downloaded image's size (from its PNG header); data that is not a PNG gives Unity's 8x8 "?" size.</summary>
        public Texture2D texture
        {
            get
            {
                if (!_download.IsCompletedSuccessfully) return null;
                if (_texture) return _texture;
                if (!Png.TryReadSize(_download.Result, out var w, out var h)) w = h = 8;
                return _texture = new Texture2D(w, h) { name = System.IO.Path.GetFileNameWithoutExtension(new Uri(url).LocalPath) };
            }
        }

        /// <summary>Stops a download still running.</summary>
        public void Dispose() => _cancel.Cancel();
    }
}
