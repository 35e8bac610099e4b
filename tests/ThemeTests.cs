using System.IO;
using ThemeManagement;
using UiEffect;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ThemeTests
{
    static GameObject LoadThemeGame()
    {
        var bundle = AssetBundle.LoadFromFile(Path.Combine(Engine.ProjectRoot, "tests", "data"));
        return Object.Instantiate(bundle.LoadAsset<GameObject>("ThemeGame"));
    }

    [Fact]
    public void ConfigHandlerAppliesOneIndexToEveryConfig()
    {
        Engine.Start();
        var game = LoadThemeGame();
        var handler = game.GetComponent<ConfigHandler>();
        var icon = game.transform.Find("Icon");
        var label = game.transform.Find("Label").GetComponent<Text>();

        // The colour config has three themes, the others two: every config can serve only two.
        Assert.Equal(2, handler.ValidThemeCount);

        handler.ThemeIndex = 1;
        Assert.Equal("icon_night", icon.GetComponent<Image>().sprite.name);
        Assert.Equal(new Color(0, 0, 1, 1), icon.GetComponent<Image>().color);
        Assert.Equal("night", label.text);
        Assert.Equal(32, label.fontSize);
        Assert.Equal(TextAnchor.UpperLeft, label.alignment);
        var rect = (RectTransform)icon;
        Assert.Equal(new Vector3(2, 2, 1), rect.localScale);
        Assert.Equal(new Vector2(-50, -20), rect.offsetMin);
        Assert.Equal(new Vector2(50, 20), rect.offsetMax);

        // An index some config cannot serve is refused by that config.
        Assert.Throws<System.ArgumentOutOfRangeException>(() => handler.ThemeIndex = 2);
    }

    [Fact]
    public void GradientColorRecoloursVerticesByHeight()
    {
        Engine.Start();
        var go = new GameObject("Title");
        go.AddComponent<Image>();
        var gradient = go.AddComponent<GradientColor>();
        gradient.direction = GradientColor.DIRECTION.Vertical;
        gradient.colorTop = new Color(1, 0, 0, 1);
        gradient.colorBottom = new Color(0, 0, 1, 1);
        gradient.isBeAffectedBySelfColor = true;
        gradient.isGradientAlpha = false;

        var vh = new VertexHelper();
        var self = new Color32(255, 255, 255, 128);
        vh.AddVert(new Vector3(0, 0), self, Vector4.zero);
        vh.AddVert(new Vector3(0, 40), self, Vector4.zero);
        vh.AddVert(new Vector3(100, 40), self, Vector4.zero);
        vh.AddVert(new Vector3(100, 0), self, Vector4.zero);
        vh.AddTriangle(0, 1, 2);
        vh.AddTriangle(2, 3, 0);
        gradient.ModifyMesh(vh);

        var vertices = new System.Collections.Generic.List<UIVertex>();
        vh.GetUIVertexStream(vertices);
        Assert.Equal(6, vertices.Count);
        foreach (var v in vertices)
        {
            // Top red, bottom blue, times the vertex's own white; the vertex keeps its own alpha.
            var expected = v.position.y > 0 ? new Color32(255, 0, 0, 128) : new Color32(0, 0, 255, 128);
            Assert.Equal(expected, v.color);
        }
    }
}
