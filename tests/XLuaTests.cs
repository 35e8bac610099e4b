using System;
using System.Text;
using Com.Mimedor.Unity.Core.Setting;
using Com.Mimedor.Unity.Core.Utility;
using GraphNodeAsset = Mimedor.FlowGraph.GraphNodeAsset;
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
        Engine.Start();
        return new LuaEnv();
    }

    static object[] Run(string script)
    {
        using var env = NewEnv();
        return env.DoString(script);
    }

    [Fact]
    public void VideoEventKeysAndTheTextureDownloadFromLua()
    {
        var file = System.IO.Path.GetTempFileName();
        System.IO.File.WriteAllBytes(file, new Texture2D(4, 2).EncodeToPNG());
        using var env = NewEnv();
        var r = env.DoString($@"
local k = CS.IMonkeyCourseWare.Video.VideoPlayerManager.EventKeyOfTime()
k.EventId = 7; k.EventTime = 1.5; k.NeedPause = true
CS.LoadCustomAssetResourceManager.S:StartLoadTextureWWWCor('file://{file}')
return k.EventId, k.EventTime, k.NeedPause");
        Assert.Equal(new object[] { 7L, 1.5, true }, r);
        Assert.True(Engine.RunUntil(() => { System.Threading.Thread.Sleep(5); return LoadCustomAssetResourceManager.S.TextureData != null; }, 5));
        r = env.DoString("local m = CS.LoadCustomAssetResourceManager.S return m:GetTexture2DAction().width, #m.TextureData, m.TextureData:sub(2, 4)");
        Assert.Equal(new object[] { 4L, (long)LoadCustomAssetResourceManager.S.TextureData.Length, "PNG" }, r);
        System.IO.File.Delete(file);
    }

    [Fact]
    public void SettingsMadeAndReadFromLua()
    {
        var r = Run(@"
local S = CS.Com.Mimedor.Unity.Core.Setting
local k = S.SettingKey(); k.Key = 'App.Version'; k.Value = '1.2.3'; k.Type = 'string'
local asset = S.SettingAsset(); asset.Keys = {k}
local mgr = S.SettingManager()
local before = mgr:GetValue('App.Version')
mgr.asset = asset
local a = S.SettingConfigAttribute(); a.Key = k.Key; a.Value = mgr:GetValue(k.Key); a.Label = 'version'
return before, mgr:GetValue('App.Version'), mgr:GetValue('none'), mgr.asset == asset, a, a.Label .. k.Type");
        Assert.Null(r[0]);
        Assert.Equal("1.2.3", r[1]);
        Assert.Equal("", r[2]);
        Assert.Equal(true, r[3]);
        var attr = Assert.IsType<SettingConfigAttribute>(r[4]);
        Assert.Equal(("App.Version", "1.2.3"), (attr.Key, attr.Value));
        Assert.Equal("versionstring", r[5]);
    }

    [Fact]
    public void DisplayFpsFieldsFromARequiredScript()
    {
        using var env = NewEnv();
        env.AddLoader((ref string path) => path == "fps" ? Encoding.UTF8.GetBytes("return CS.Com.Mimedor.Unity.Core.Utility.DisplayFPS()") : null);
        var r = env.DoString(@"
local f = require('fps')
f.IsShow = true; f.showFps = 30; f.fpsS2 = 0.5
return f, f.IsShow, f.showFps, f.fpsS2");
        var fps = Assert.IsType<DisplayFPS>(r[0]);
        Assert.Equal((true, 30, 0.5f), (fps.IsShow, fps.showFps, fps.fpsS2));
        Assert.Equal(new object[] { true, 30L, 0.5 }, r[1..]);
    }

    [Fact]
    public void DynamicBoneEnumsCastFromNumberAndName()
    {
        var r = Run(@"
local U = CS.DynamicBone.UpdateMode
local ok, err = pcall(U.__CastFrom, 'normal')
return U.__CastFrom(2), U.__CastFrom('Default'), U.Normal == U.__CastFrom(0),
  CS.DynamicBoneColliderBase.Direction.__CastFrom('Z'), CS.DynamicBoneColliderBase.Bound.Inside,
  CS.DynamicBone.FreezeAxis.__CastFrom(3), err");
        Assert.Equal(new object[] { DynamicBone.UpdateMode.UnscaledTime, DynamicBone.UpdateMode.Default, true,
            DynamicBoneColliderBase.Direction.Z, DynamicBoneColliderBase.Bound.Inside, DynamicBone.FreezeAxis.Z,
            "invalid string for DynamicBone.UpdateMode!" }, r);
    }

    [Fact]
    public void WrongCallsRaiseTheWrapsMessages()
    {
        var r = Run(@"
local S = CS.Com.Mimedor.Unity.Core.Setting
local _, e1 = pcall(S.SettingKey, 'extra')
local _, e2 = pcall(CS.Com.Mimedor.Unity.Core.Utility.Extends)
local _, e3 = pcall(CS.DynamicBone.FreezeAxis.__CastFrom, {})
return e1, e2, e3");
        Assert.Equal("invalid arguments to Com.Mimedor.Unity.Core.Setting.SettingKey constructor!", r[0]);
        Assert.Equal("Com.Mimedor.Unity.Core.Utility.Extends does not have a constructor!", r[1]);
        Assert.Equal("invalid lua type for DynamicBone.FreezeAxis! Expect number or string, got + LUA_TTABLE", r[2]);
        var e = Assert.Throws<LuaException>(() => Run("CS.Com.Mimedor.Unity.Core.Setting.SettingManager().asset = 'text'"));
        Assert.Contains("c# exception:", e.Message);
    }

    [Fact]
    public void TouchScriptHandlersRaiseDelegatesAndUtilsCompute()
    {
        using var env = NewEnv();
        env.DoString(@"
log = {}
local function rec(name) return function(p) log[#log + 1] = name .. math.floor(p.Position.x) end end
local H = CS.TouchScript.InputSources.InputHandlers
mouse = H.MouseHandler(rec'begin', rec'move', rec'end', rec'cancel', rec'discard', rec'cancelPointer')
touch = H.TouchHandler(rec'begin', rec'move', rec'end', rec'cancel', rec'discard', rec'cancelPointer')");
        Input.mousePosition = new Vector3(100, 50, 0);
        Input.PressKey(KeyCode.Mouse0);
        env.DoString("mouse:UpdateInput()");
        Input.mousePosition = new Vector3(300, 50, 0);
        env.DoString("mouse:UpdateInput()");
        Input.ReleaseKey(KeyCode.Mouse0);
        env.DoString("mouse:UpdateInput()");
        Input.PressKey(KeyCode.Mouse0);
        var r = env.DoString(@"
mouse.EmulateSecondMousePointer = true
mouse:UpdateInput()
mouse:CancelMousePointer()
local P, T = CS.TouchScript.Utils.PointerUtils, CS.TouchScript.Utils.TransformUtils
local root, child = CS.UnityEngine.GameObject('Root'), CS.UnityEngine.GameObject('Child')
child.transform:SetParent(root.transform)
root.transform.position = CS.UnityEngine.Vector3(10, 0, 0)
local ptr = CS.TouchScript.Pointers.Pointer(7)
ptr:SetOverData(CS.TouchScript.Hit.HitData(child.transform))
return table.concat(log, ' '), touch.HasPointers, touch:UpdateInput(),
  P.PressedButtonsToString(5), P.ButtonsToString(P.DownPressedButtons(1)), P.UpPressedButtons(3),
  P.IsPointerOnTarget(ptr, root.transform), P.IsPointerOnTarget(ptr),
  T.GlobalToLocalPosition(child.transform, {x = 11, y = 2, z = 0}).x, T.GetHeirarchyPath(child.transform)");
        Assert.Equal(new object[] { "begin100 move300 end300 begin300 begin1620 cancel300 cancel1620", false, false,
            "First, Third", "First: pressed down", TouchScript.Pointers.Pointer.PointerButtonState.FirstButtonUp
            | TouchScript.Pointers.Pointer.PointerButtonState.SecondButtonUp, true, false, 1.0, "/Root/Child" }, r);
    }

    [Fact]
    public void GraphBuiltFromLua()
    {
        using var env = NewEnv();
        var r = env.DoString(@"
local F = CS.Mimedor.FlowGraph
local g = F.GraphNodeAsset()
local s, p, n = F.GraphNode.CreateEmpty('Start'), F.GraphNode.CreateEmpty('Print'), F.GraphNode.CreateEmpty('Num')
s:CreateNextLink('Next'); p:CreateInput('Log', F.AssetType.String); n:CreateOutput('Out', F.AssetType.String)
g:AddNode(s); g:AddNode(p); g:AddNode(n)
local flow = g:AddFlowLink(s.guid, p.guid)
local value = g:AddLink(F.LinkEdge.LinkType.ValueLink, n.guid, 'Out', p.guid, 'Log')
local bad = g:AddLink(1, n.guid, 'Nope', p.guid, 'Log')
local ok1, l1 = g:TryFindLinkWithToIdAndTitle(p.guid, 'Log')
local ok2, l2 = g:TryFindLinkWithFromIdAndTitle(s.guid, 'Other')
g:RemoveEntity(n)
p:GetByInputTitle('Log').value:SetValue('hi from lua')
return g, g.enterEntity == s.guid, ok1, l1 == value, ok2, l2, bad, g:GetNodesByType('Print')[0] == p,
  g:GetLinkById(flow.id).toTitle, g.links.Count");
        var asset = Assert.IsType<GraphNodeAsset>(r[0]);
        Assert.Equal(new object[] { true, true, true, false, null, null, true, "Enter", 1L }, r[1..]);
        Assert.Equal(2, asset.entities.Count);
        // the graph made in Lua runs in C#
        var logs = new System.Collections.Generic.List<string>();
        LogCallback log = (text, stack, type) => logs.Add(text);
        Application.logMessageReceived += log;
        new Mimedor.FlowGraph.FlowStateMachine(asset, new Mimedor.FlowGraph.InvokeFlowCreator(), null).Start();
        Application.logMessageReceived -= log;
        Assert.Contains("hi from lua", logs);
    }

    [Fact]
    public void AnchorsAndPackageFromLua()
    {
        using var env = NewEnv();
        var chair = new GameObject("Chair").AddComponent<AssetBindAnchor>();
        chair.guid = "g2"; chair.groupName = "props";
        new GameObject("Table").AddComponent<AssetBindAnchor>().groupName = "props";
        var r = env.DoString(@"
local A = CS.Mimedor.TB.Components.Assets
local a = A.AssetBindAnchor.GetBindAnchorById('g2')
a.title = 'Chair'; a.tags = {'seat', 'wood'}; a.isFilled = true; a.aType = A.AssetType.ItemAsset
local pkg = A.AssetPackage(); pkg.assetFolder = 'chars/cat'; pkg.assetType = 'Character'
local attr = A.AssetTypeAttribute(); attr.TypeOfAsset = 'Scene'
return A.AssetBindAnchor.GetSceneBindAnchors():get_Item('props').Count, a.tags[1], a.aType,
  A.AssetBindAnchor.GetBindAnchorById('none'), A.AssetPackage.File, pkg, attr.TypeOfAsset");
        Assert.Equal(("Chair", true, AssetType.ItemAsset), (chair.title, chair.isFilled, chair.aType));
        Assert.Equal(new object[] { 2L, "wood", AssetType.ItemAsset, null, "asset.json" }, r[..5]);
        var pkg = Assert.IsType<AssetPackage>(r[5]);
        Assert.Equal(("chars/cat", "Character", "Scene"), (pkg.assetFolder, pkg.assetType, r[6]));
    }
}
