/*
 * Checks AssetBindAnchor's static lookups over the active scene objects: grouping anchors by
 * groupName and finding one by its guid. The Anchor helper makes a GameObject named after the
 * guid, sets both fields and can deactivate it, and each test calls Engine.Start before building
 * its anchors.
 */
using Mimedor.TB.Components.Assets;
using UnityEngine;
using Xunit;

public class AssetsTests
{
    static AssetBindAnchor Anchor(string guid, string group, bool active = true)
    {
        var go = new GameObject(guid);
        var anchor = go.AddComponent<AssetBindAnchor>();
        anchor.guid = guid;
        anchor.groupName = group;
        go.SetActive(active);
        return anchor;
    }

    [Fact]
    public void SceneAnchors_AreGroupedByGroupName_InactiveOnesLeftOut()
    {
        Engine.Start();
        var a = Anchor("a", "hands");
        var b = Anchor("b", "hands");
        var c = Anchor("c", "floor");
        Anchor("d", "floor", false);

        var groups = AssetBindAnchor.GetSceneBindAnchors();

        // The inactive d is left out, but floor still has a group because c is active; anchors
        // keep their creation order within a group.
        Assert.Equal(2, groups.Count);
        Assert.Equal(new[] { a, b }, groups["hands"]);
        Assert.Equal(new[] { c }, groups["floor"]);
    }

    [Fact]
    public void BindAnchorById_FindsIt_OrWarnsAndGivesNull()
    {
        Engine.Start();
        Anchor("a", "g");
        var b = Anchor("b", "g");
        using var logs = new CapturedLogs();

        Assert.Same(b, AssetBindAnchor.GetBindAnchorById("b"));
        Assert.Null(AssetBindAnchor.GetBindAnchorById("zz"));
        // The warning text is matched exactly, including its double space before "with".
        Assert.Equal(new[] { "Warning: anchor not found  with guid:zz" }, logs);
    }
}
