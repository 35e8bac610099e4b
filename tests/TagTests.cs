/*
 * Checks Transform.FindAllTag over a small hierarchy of UITag components, and that UITag's
 * ResetCustomValue restores the value set before activation.
 */
using System.Linq;
using Mimedor.TCreatorConvert;
using UnityEngine;
using Xunit;

public class TagTests
{
    [Fact]
    public void TagsAreFoundDepthFirstAndCustomValuesReset()
    {
        Engine.Start();
        var root = new GameObject("root");
        var a = new GameObject("a"); a.transform.SetParent(root.transform);
        var b = new GameObject("b"); b.transform.SetParent(a.transform);
        var c = new GameObject("c"); c.transform.SetParent(root.transform);
        // The a object carries a UITag with no tags and is skipped. The result follows depth-first
        // order: root, then b under a, then c.
        foreach (var go in new[] { root, b, c }) go.AddComponent<UITag>().AddTag("hit");
        a.AddComponent<UITag>();
        Assert.Equal(new[] { "root", "b", "c" }, root.transform.FindAllTag("hit").Select(t => t.name));
        Assert.Empty(root.transform.FindAllTag("none"));

        var tag = new GameObject("t");
        // customValue is set while the object is inactive. After activation, ResetCustomValue
        // brings back that value rather than the one given to SetCustomValue.
        tag.SetActive(false);
        var ui = tag.AddComponent<UITag>();
        ui.customValue = "start";
        tag.SetActive(true);
        ui.SetCustomValue("changed");
        ui.ResetCustomValue();
        Assert.Equal("start", ui.customValue);
        // A UITag that was never given a tag answers false.
        Assert.False(ui.HaveTag("x"));
    }
}
