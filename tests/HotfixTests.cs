/*
 * Checks HotfixManager.S against real files in a temporary folder. It loads a catalog that maps a
 * key to bundle files, downloads a key's bundles into a cache under
 * Application.temporaryCachePath, and clears that cache. Loading the catalog returns an
 * AsyncOperation handle. A download reports progress through one callback and completion through
 * another, and both advance with Engine frames.
 */
using System.Collections.Generic;
using System.IO;
using Com.Mimedor.Unity.Runtime.Hotfix;
using UnityEngine;
using UnityEngine.ResourceManagement.AsyncOperations;
using Xunit;

public class HotfixTests
{
    [Fact]
    public void LoadCatalog_MissingFile_GivesAnInvalidHandle()
    {
        Engine.Start();
        using var logs = new CapturedLogs();
        // The temp folder is used only to form a path that does not exist.
        var missing = Path.Combine(Path.GetTempPath(), "no-such-catalog.txt");

        // A missing catalog yields an invalid handle and exactly one warning that names the path.
        var handle = HotfixManager.S.BeginLoadCatalog(missing);

        Assert.False(handle.IsValid());
        Assert.Equal(new[] { "Warning: NoFound Path:" + missing }, logs);
    }

    [Fact]
    public void Download_CopiesTheKeysBundlesToTheCache_ReportingProgressUpTo1()
    {
        Engine.Start();
        // The source bundles, the catalog and the cache all sit under one temporary folder, so the
        // finally block removes everything.
        var dir = Directory.CreateTempSubdirectory("hotfix").FullName;
        Application.temporaryCachePath = Path.Combine(dir, "cache");
        try
        {
            File.WriteAllBytes(Path.Combine(dir, "game1.bundle"), new byte[300]);
            File.WriteAllBytes(Path.Combine(dir, "shared.bundle"), new byte[100]);
            // Catalog format: lines starting with # are ignored; other lines are "key = bundle
            // file names separated by spaces".
            File.WriteAllText(Path.Combine(dir, "catalog.txt"), "# key = bundles\nGame1 = game1.bundle shared.bundle\n");
            var hotfix = HotfixManager.S;
            var catalog = hotfix.BeginLoadCatalog(Path.Combine(dir, "catalog.txt"));
            Assert.True(Engine.RunUntil(() => catalog.IsDone, 1));
            Assert.Equal(AsyncOperationStatus.Succeeded, catalog.Status);

            var reports = new List<float>();
            bool done = false;
            // The arguments are, in order, the completion callback, the progress callback and the
            // keys to fetch.
            hotfix.BeginDownload(() => done = true, reports.Add, "Game1");
            Assert.True(Engine.RunUntil(() => done, 1));

            // Worked numbers: DownSize is 300 + 100 = 400. Progress is 0 at the start, 300 / 400 =
            // 0.75 after game1.bundle, and 1 at the end.
            Assert.Equal(400, hotfix.DownSize);
            Assert.Equal(new[] { 0f, 0.75f, 1f }, reports);
            Assert.Equal(100, hotfix.RemainSize);
            Assert.Equal(0.75f, hotfix.PercentCompleted);
            // Bundles land in cache/UnityCache under their own file names with their byte length
            // kept.
            Assert.Equal(300, new FileInfo(Path.Combine(dir, "cache", "UnityCache", "game1.bundle")).Length);
            Assert.True(File.Exists(Path.Combine(dir, "cache", "UnityCache", "shared.bundle")));
            // ForceClear returns a task that is already complete. Calling it again on the emptied
            // cache succeeds as well.
            Assert.True(hotfix.ForceClear().IsCompletedSuccessfully);
            Assert.False(File.Exists(Path.Combine(dir, "cache", "UnityCache", "game1.bundle")));
            Assert.True(hotfix.ForceClear().IsCompletedSuccessfully);
        }
        finally
        {
            // Resetting the cache path keeps later tests from writing into the folder deleted
            // next.
            Application.temporaryCachePath = null;
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void Download_OfAKeyNoCatalogHas_DownloadsNothing_AndStillCallsBack()
    {
        Engine.Start();
        var reports = new List<float>();
        bool done = false;

        // A key no catalog lists: nothing is fetched and DownSize stays 0. Progress is reported
        // once at 1, and the completion callback still runs.
        HotfixManager.S.BeginDownload(() => done = true, reports.Add, "Unknown");

        Assert.True(Engine.RunUntil(() => done, 1));
        Assert.Equal(0, HotfixManager.S.DownSize);
        Assert.Equal(new[] { 1f }, reports);
    }
}
