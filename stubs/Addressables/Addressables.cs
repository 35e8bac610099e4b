// Stand-in for Unity Addressables (UnityEngine.AddressableAssets): content catalogs, the bundle cache and downloads,
// over local files. A catalog is a text file of "key = bundle [bundle...]" lines, bundle paths relative to the catalog's
// folder ('#' starts a comment). "Downloading" copies a key's bundles into the cache folder
// (Application.temporaryCachePath/UnityCache), one bundle a frame; UnityEngine.Caching clears that folder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.AddressableAssets.ResourceLocators;
using UnityEngine.ResourceManagement;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEngine.AddressableAssets.ResourceLocators
{
    public interface IResourceLocator { }

    /// <summary>A loaded catalog: each key's bundle files.</summary>
    internal sealed class ContentCatalog : IResourceLocator
    {
        internal readonly Dictionary<string, string[]> Bundles = new Dictionary<string, string[]>();

        internal static ContentCatalog Read(string path)
        {
            var dir = Path.GetDirectoryName(Path.GetFullPath(path));
            var catalog = new ContentCatalog();
            foreach (var raw in File.ReadAllLines(path))
            {
                var line = raw.Split('#')[0].Trim();
                if (line.Length == 0) continue;
                int eq = line.IndexOf('=');
                if (eq <= 0) throw new FormatException($"Catalog {path}: not a 'key = bundle' line: {raw}");
                catalog.Bundles[line.Substring(0, eq).Trim()] = line.Substring(eq + 1)
                    .Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries).Select(b => Path.Combine(dir, b)).ToArray();
            }
            return catalog;
        }
    }
}

namespace UnityEngine.AddressableAssets
{
    public static partial class Addressables
    {
        /// <summary>Where downloaded bundles are kept.</summary>
        internal static string CacheFolder => Path.Combine(Application.temporaryCachePath, "UnityCache");

        static string Cached(string bundle) => Path.Combine(CacheFolder, Path.GetFileName(bundle));

        /// <summary>The bundles of these keys in the loaded catalogs (the latest catalog first); an unknown key throws
        /// unless skipUnknown.</summary>
        static List<string> BundlesOf(IEnumerable keys, bool skipUnknown = false)
        {
            var found = new List<string>();
            var catalogs = ResourceManagerCallbacks.Instance.Catalogs;
            foreach (var key in keys)
            {
                var catalog = catalogs.LastOrDefault(c => c.Bundles.ContainsKey(key.ToString()));
                if (catalog != null) found.AddRange(catalog.Bundles[key.ToString()]);
                else if (!skipUnknown) throw new KeyNotFoundException("No location found for key " + key);
            }
            return found.Distinct().ToList();
        }

        public static AsyncOperationHandle<IResourceLocator> LoadContentCatalogAsync(string catalogPath, bool autoReleaseHandle = true)
            => new AsyncOperationHandle<IResourceLocator>(ResourceManagerCallbacks.Run(op =>
            {
                var catalog = ContentCatalog.Read(catalogPath);
                ResourceManagerCallbacks.Instance.Catalogs.Add(catalog);
                op.Result = catalog;
                return true;
            }));

        /// <summary>Deletes the cached bundles of these keys.</summary>
        public static void ClearDependencyCacheAsync(IEnumerable keys)
        {
            foreach (var bundle in BundlesOf(keys, true))
                if (File.Exists(Cached(bundle))) File.Delete(Cached(bundle));
        }

        /// <summary>Bytes of the keys' bundles not yet in the cache.</summary>
        public static AsyncOperationHandle<long> GetDownloadSizeAsync(IEnumerable keys)
            => new AsyncOperationHandle<long>(ResourceManagerCallbacks.Run(op =>
            {
                op.Result = BundlesOf(keys).Where(b => !File.Exists(Cached(b))).Sum(b => new FileInfo(b).Length);
                return true;
            }));

        /// <summary>Copies the keys' bundles not yet in the cache there, one a frame; PercentComplete is the share of
        /// their bytes copied.</summary>
        public static AsyncOperationHandle DownloadDependenciesAsync(IEnumerable keys)
        {
            Queue<string> left = null;
            long total = 0, copied = 0;
            return new AsyncOperationHandle(ResourceManagerCallbacks.Run(op =>
            {
                if (left == null)
                {
                    left = new Queue<string>(BundlesOf(keys).Where(b => !File.Exists(Cached(b))));
                    total = left.Sum(b => new FileInfo(b).Length);
                    Directory.CreateDirectory(CacheFolder);
                }
                if (left.Count == 0) return true;
                var bundle = left.Dequeue();
                File.Copy(bundle, Cached(bundle), true);
                copied += new FileInfo(bundle).Length;
                op.Percent = total > 0 ? (float)copied / total : 1f;
                return left.Count == 0;
            }));
        }

        /// <summary>Releases an operation: its handle is no longer valid.</summary>
        public static void Release<TObject>(AsyncOperationHandle<TObject> handle) => handle.Op.Released = true;

        public static void Release(AsyncOperationHandle handle) => handle.Op.Released = true;
    }
}

namespace UnityEngine
{
    public static class Caching
    {
        /// <summary>Deletes every cached bundle; false when the cache could not be cleared.</summary>
        public static bool ClearCache()
        {
            var folder = AddressableAssets.Addressables.CacheFolder;
            try
            {
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
                return true;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException) { return false; }
        }
    }
}
