/*
 * Checks theming. ConfigHandler applies one theme index to every config of a prefab loaded from
 * the tests' asset bundle. Games 6 and 22 pick a theme from the seed given at start, and
 * GradientColor recolours a mesh's vertices by height.
 */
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
        // Loads the ThemeGame prefab from the bundle file tests/data and instantiates a copy, so
        // theme changes land on the copy.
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

        // One index sets sprite, colour, text, font size, alignment, scale and offsets together.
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

    /// <summary>What game 6's target and game 22's first cell show after the game starts from App with a seed.</summary>
    static string Look(int gameId, int seed)
    {
        // The third argument is the seed. Each Look call starts the game again.
        MiniGame.Start(gameId, 1, seed);
        var root = MiniGame.Game.transform;
        // For game 6 the look is the colours of Target and its number. For game 22 it is the
        // sprite of the grid's first cell.
        return gameId == 6
            ? $"{root.Find("Target").GetComponent<Image>().color} {root.Find("Target/Num").GetComponent<Text>().color}"
            : ((Game22Node)MiniGame.Game).map.gridGroup.transform.GetChild(0).GetComponent<Image>().sprite.name;
    }

    [Fact]
    public void Games6And22FromApp_TheSeedPicksOneOfTheirThemes()
    {
        Assert.NotEqual(Look(6, 1), Look(6, 3));
        Assert.NotEqual(Look(22, 1), Look(22, 3));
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
        // The vertex's own colour multiplies the gradient, and because alpha is not graded each
        // vertex keeps its 128.
        gradient.isBeAffectedBySelfColor = true;
        gradient.isGradientAlpha = false;

        // A 100 by 40 quad built from two triangles. GetUIVertexStream expands it to one vertex
        // per triangle corner, six in all.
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
            // Worked case: a vertex at y = 40 gets red (255, 0, 0) times white, with alpha 128
            // unchanged.
            Assert.Equal(expected, v.color);
        }
    }
}
