/*
 * On entering, this gate clears API requests, hides and clears the UI, clears hotfix state, then
 * has Unity unload unreferenced assets.
 */
using UnityEngine;
using Com.Mimedor.Unity.Runtime.Hotfix;

using System;
using System.Threading;
using System.Threading.Tasks;
using Com.Mimedor.Unity.Core;
using Com.Mimedor.Unity.UI;

namespace IMonkeyCourseWare
{
    public class FreeNull : Com.Mimedor.Unity.Core.NullGate
    {
        protected override async Task OnEnter(CancellationToken? token = default)
        {
            // Set before the base entry runs, so that code already sees this name.
            GateName = "FreeNull";
            await base.OnEnter(token);
            XSingleton<APIManager>.S.ClearAllRequest();
            XSingleton<UIManager>.S.HideAll();
            await XSingleton<UIManager>.S.ForceClear(token);
            await XSingleton<HotfixManager>.S.ForceClear();
            // This runs after the clears so that the assets they let go of are unreferenced. The
            // returned operation is not awaited.
            Resources.UnloadUnusedAssets();
            Debug.Log("Free all resources!");
        }

    }
}
