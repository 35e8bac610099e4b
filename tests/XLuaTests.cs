/*
 * Runs Lua scripts through XLua that build and call project and plugin types from the CS
 * namespace, and compares what the scripts return, or the errors they raise, with the expected C#
 * values. Each script gets a new LuaEnv from NewEnv, which loads the project assembly and starts
 * the engine first; Run disposes that environment as soon as the script returns.
 */
using System;
using Com.Mimedor.Unity.Core.Setting;
using Com.Mimedor.Unity.Core.Utility;
using Mimedor.TB.Components.Assets;
using UnityEngine;
using XLua;
using Xunit;

// Lua scripts reaching the project's classes through the 002 wraps on the XLua stand-in.
public class XLuaTests
{
    static LuaEnv NewEnv()
    {
        // naming project types here loads their assembly, whose registration list LuaEnv picks up
        GC.KeepAlive(new[] { typeof(SettingKey), typeof(DisplayFPS) });
        // The engine starts before the Lua environment, because the scripts create GameObjects.
        Engine.Start();
        return new LuaEnv();
    }

    static object[] Run(string script)
    {
        using var env = NewEnv();
        // DoString returns the script's return values in order, and the environment is disposed
        // when the method exits.
        return env.DoString(script);
    }

    [Fact]
    public void EachWrappedClassIsReachedFromLua()
    {
        using var env = NewEnv();
        // An anchor with this guid exists before the script runs, so GetBindAnchorById('g2') can
        // find it.
        new GameObject("Chair").AddComponent<AssetBindAnchor>().guid = "g2";
        // Each expression in the return list checks one wrapped member; pcall turns the
        // constructor error for InputSource into a returned string.
        var r = env.DoString(@"
local S, A, F = CS.Com.Mimedor.Unity.Core.Setting, CS.Mimedor.TB.Components.Assets, CS.Mimedor.FlowGraph
local H, P, T = CS.TouchScript.InputSources.InputHandlers, CS.TouchScript.Utils.PointerUtils, CS.TouchScript.Utils.TransformUtils
local k = S.SettingKey(); k.Key = 'App.Version'; k.Value = '1.2.3'
local asset = S.SettingAsset(); asset.Keys = {k}
local mgr = S.SettingManager(); mgr.asset = asset
local attr = S.SettingConfigAttribute(); attr.Key = k.Key
local fps = CS.Com.Mimedor.Unity.Core.Utility.DisplayFPS(); fps.showFps = 30
local key = CS.IMonkeyCourseWare.Video.VideoPlayerManager.EventKeyOfTime(); key.EventId = 7
local loader = CS.LoadCustomAssetResourceManager.S; loader.TextureData = 'PNG'
local g, start = F.GraphNodeAsset(), F.GraphNode.CreateEmpty('Start'); g:AddNode(start)
local type = A.AssetTypeAttribute(); type.TypeOfAsset = 'Scene'
local function none() end
local _, noSource = pcall(CS.TouchScript.InputSources.InputSource)
return mgr:GetValue('App.Version'), attr.Key, fps.showFps, key.EventId, #loader.TextureData, g.enterEntity == start.guid,
  CS.DynamicBoneColliderBase.Bound.Inside, CS.DynamicBoneColliderBase.Direction.__CastFrom('Z'), CS.DynamicBone.FreezeAxis.__CastFrom(3),
  CS.DynamicBone.UpdateMode.__CastFrom('Default'), A.AssetBindAnchor.GetBindAnchorById('g2').guid, A.AssetPackage.File, type.TypeOfAsset,
  H.MouseHandler(none, none, none, none, none, none):UpdateInput(), H.TouchHandler(none, none, none, none, none, none).HasPointers, noSource,
  P.PressedButtonsToString(5), T.GetHeirarchyPath(CS.UnityEngine.GameObject('Root').transform)");
        // Lua integers come back as long values, so 30, 7 and the string length 3 are compared as
        // 30L, 7L and 3L.
        Assert.Equal(new object[] { "1.2.3", "App.Version", 30L, 7L, 3L, true, DynamicBoneColliderBase.Bound.Inside,
            DynamicBoneColliderBase.Direction.Z, DynamicBone.FreezeAxis.Z, DynamicBone.UpdateMode.Default, "g2", "asset.json", "Scene",
            false, false, "TouchScript.InputSources.InputSource does not have a constructor!", "First, Third", "/Root" }, r);
    }

    [Fact]
    public void WrongCallsRaiseTheWrapsMessages()
    {
        // pcall catches each error and returns its message as a string.
        var r = Run(@"
local S = CS.Com.Mimedor.Unity.Core.Setting
local _, e1 = pcall(S.SettingKey, 'extra')
local _, e2 = pcall(CS.Com.Mimedor.Unity.Core.Utility.Extends)
local _, e3 = pcall(CS.DynamicBone.FreezeAxis.__CastFrom, {})
return e1, e2, e3");
        Assert.Equal("invalid arguments to Com.Mimedor.Unity.Core.Setting.SettingKey constructor!", r[0]);
        Assert.Equal("Com.Mimedor.Unity.Core.Utility.Extends does not have a constructor!", r[1]);
        Assert.Equal("invalid lua type for DynamicBone.FreezeAxis! Expect number or string, got + LUA_TTABLE", r[2]);
        // Assigning a string to a property of another type is not caught inside the script, so it
        // surfaces as a LuaException wrapping the C# exception.
        var e = Assert.Throws<LuaException>(() => Run("CS.Com.Mimedor.Unity.Core.Setting.SettingManager().asset = 'text'"));
        Assert.Contains("c# exception:", e.Message);
    }
}
