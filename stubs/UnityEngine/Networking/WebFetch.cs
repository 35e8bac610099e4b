// Stand-in for the download layer under UnityEngine.WWW (Unity's UnityEngine.Networking): file and http(s) URLs.
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    internal static class WebFetch
    {
        static readonly HttpClient Http = new HttpClient();

        /// <summary>Reads the URL's bytes on a worker thread; an HTTP status other than 2xx is an error.</summary>
        internal static Task<byte[]> Get(string url, CancellationToken token) => Task.Run(async () =>
        {
            var uri = new Uri(url);
            if (uri.IsFile) return await File.ReadAllBytesAsync(uri.LocalPath, token);
            using var response = await Http.GetAsync(uri, token);
            if (!response.IsSuccessStatusCode) throw new HttpRequestException($"{(int)response.StatusCode} {response.ReasonPhrase}");
            return await response.Content.ReadAsByteArrayAsync(token);
        }, token);
    }
}
