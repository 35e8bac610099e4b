/*
 * Checks for and downloads updated Addressables content. A catalog is loaded from a file path, and
 * a coroutine measures then downloads the dependencies of given keys, publishing size and progress
 * through properties and a callback. The asset bundle cache can also be wiped.
 */
using System;
using System.Collections;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.AddressableAssets.ResourceLocators;
using UnityEngine.ResourceManagement.AsyncOperations;
using Com.Mimedor.Unity.Core;

namespace Com.Mimedor.Unity.Runtime.Hotfix
{
    /// <summary>
    /// 热更相关
    /// </summary>
    public class HotfixManager : XSingleton<HotfixManager>
    {
        /// <summary>
        /// Stays -1 until the size query in Download has finished.
        /// </summary>
        public long DownSize { get; private set; } = -1;
        /// <summary>
        /// Stays -1 when nothing needs downloading, because it is only updated inside the download
        /// loop.
        /// </summary>
        public long RemainSize { get; private set; } = -1;

        public float PercentCompleted { get; private set; }

        public AsyncOperationHandle<IResourceLocator> BeginLoadCatalog(string catalogPath)
        {
            if (System.IO.File.Exists(catalogPath) == false)
            {
                UnityEngine.Debug.LogWarning("NoFound Path:" + catalogPath);
                // A default handle is not valid, so callers should check IsValid before waiting on
                // it.
                return new AsyncOperationHandle<IResourceLocator>();
            }

            // Passing true auto-releases the handle once the catalog load completes.
            return Addressables.LoadContentCatalogAsync(catalogPath, true);
        }


        public Coroutine BeginDownload(Action callback = null, Action<float> report = null, params string[] keys)
        {
            return StartCoroutine(Download(callback, report, keys));
        }

        private IEnumerator Download(Action callback, Action<float> report, params string[] keys)
        {
            Addressables.ClearDependencyCacheAsync(keys);

            // 先获取需要下载的文件大小
            AsyncOperationHandle<long> getDownloadAsync = Addressables.GetDownloadSizeAsync(keys);

            yield return getDownloadAsync;

            DownSize = getDownloadAsync.Result;
            Addressables.Release(getDownloadAsync);

            if (DownSize > 0)
            {
                // 开始下载并获取进度, 中文名 下载依赖文件
                AsyncOperationHandle downloadAsync = Addressables.DownloadDependenciesAsync(keys);

                while (downloadAsync.IsDone == false)
                {
                    // For example, with 1000 bytes to download, PercentComplete 0.25 gives
                    // RemainSize 750.
                    RemainSize = (long)((1 - downloadAsync.PercentComplete) * DownSize);
                    PercentCompleted = downloadAsync.PercentComplete;
                    report?.Invoke(PercentCompleted);
                    yield return null;
                }
                Addressables.Release(downloadAsync);
            }

            // Fires even when nothing was downloaded, so listeners always see 1 before the
            // callback runs.
            report?.Invoke(1);

            callback?.Invoke();
        }

        public async Task ForceClear()
        {
            Caching.ClearCache();
            // The cache is cleared synchronously, so the returned task is already complete.
            await Task.CompletedTask;
        }
    }
}
