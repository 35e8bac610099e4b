/*
 * Builds each mini-game UI widget in code under a canvas, drives it by rebuilding its mesh, by
 * pointer input or by letting frames run, and checks the resulting geometry, layout and callbacks.
 * Every test first calls StartScreen or StartGameScene, which set the shared static canvas that
 * Ui, Scroll, Drag and InCanvas all read. Ui creates each RectTransform object. Mesh calls a
 * graphic's protected mesh builder and Area adds up the triangles it returns. Scroll and Drag set
 * up scroll views and move the pointer across them. InCanvas turns a rect's world corners into
 * canvas coordinates for the layout checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>The mini games' UI widgets (used from prefabs), each built in code on a screen canvas and given input.</summary>
public class WidgetTests
{
    /// <summary>
    /// Shared by all helpers and replaced by each test's start call; a test that skips StartScreen
    /// or StartGameScene would parent its objects to the previous test's canvas.
    /// </summary>
    static Transform canvas;

    static void StartScreen()
    {
        // Starts the engine before any GameObject is made, then gives the new Canvas one frame to
        // initialise before widgets are parented to it.
        Engine.Start();
        canvas = new GameObject("Canvas", typeof(Canvas)).transform;
        Engine.Frame();
    }

    /// <summary>The mini-game scene (game 1 up), whose EternalGameObject runs InputUtils' update each frame (the
    /// combined scroll views read the pointer's move in the frame from it).</summary>
    static void StartGameScene()
    {
        MiniGame.Start(1, 1);
        canvas = Engine.FindPath("Canvas").transform;
    }

    /// <summary>A UI object under parent (the canvas when null): size, local position, components.</summary>
    static RectTransform Ui(string name, Transform parent, float w, float h, float x = 0, float y = 0, params Type[] components)
    {
        // RectTransform is put first in the component list, so the object gets a RectTransform
        // from the start and the cast on the next line holds.
        var go = new GameObject(name, new[] { typeof(RectTransform) }.Concat(components).ToArray());
        var rt = (RectTransform)go.transform;
        // Passing false keeps the local values set below relative to the parent instead of
        // preserving a world position.
        rt.SetParent(parent ?? canvas, false);
        rt.sizeDelta = new Vector2(w, h);
        rt.localPosition = new Vector3(x, y);
        return rt;
    }

    /// <summary>The mesh a graphic builds (as the canvas update asks it): its vertices and its triangles' vertices.</summary>
    static (List<UIVertex> verts, List<UIVertex> tris) Mesh(Graphic g)
    {
        var vh = new VertexHelper();
        // OnPopulateMesh is non-public on Graphic, so it is reached by reflection and fills the
        // helper just as a canvas rebuild would.
        typeof(Graphic).GetMethod("OnPopulateMesh", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(g, new object[] { vh });
        var verts = new List<UIVertex>();
        for (int i = 0; i < vh.currentVertCount; i++) { var v = new UIVertex(); vh.PopulateUIVertex(ref v, i); verts.Add(v); }
        var tris = new List<UIVertex>();
        // The stream lists three vertices per triangle, so its count is three times the triangle
        // count that the tests assert.
        vh.GetUIVertexStream(tris);
        return (verts, tris);
    }

    static float Area(List<UIVertex> tris)
    {
        float sum = 0;
        // Expects a count divisible by three, as the stream from Mesh always is; a partial last
        // triangle would index past the end.
        for (int i = 0; i < tris.Count; i += 3)
        {
            Vector3 a = tris[i].position, b = tris[i + 1].position, c = tris[i + 2].position;
            // Half the absolute cross product gives one triangle's area whatever its winding; for
            // (0,0), (2,0), (0,2) that is |2·2 − 0·0| / 2 = 2.
            sum += Mathf.Abs((b.x - a.x) * (c.y - a.y) - (c.x - a.x) * (b.y - a.y)) / 2;
        }
        return sum;
    }

    static Vector2 Uv(UIVertex v) => new Vector2(v.uv0.x, v.uv0.y);

    [Fact]
    public void MeshImages_CircleOrSector_RoundedRectangle_AreaUnderABrokenLine_WithTheSpriteSpreadOverTheRect()
    {
        StartScreen();
        var sprite = new Sprite { name = "pattern" };

        var circle = Ui("Circle", null, 200, 100, 0, 0, typeof(CircleImage)).GetComponent<CircleImage>();
        circle.sprite = sprite;
        var (verts, tris) = Mesh(circle);
        // A 200×100 rect holds a circle fan of a centre vertex plus 40 rim vertices and 40
        // triangles, with a radius of 50, half the shorter side.
        Assert.Equal((41, 40 * 3), (verts.Count, tris.Count));
        Assert.All(verts.Skip(1), v => Assert.Equal(50f, ((Vector2)v.position).magnitude, 3));
        // UVs spread the sprite over the whole rect: the rim vertex at (50, 0) maps to
        // ((50+100)/200, (0+50)/100) = (0.75, 0.5).
        Assert.Equal(new Vector2(0.75f, 0.5f), Uv(verts[1]));
        circle.fillPercent = 0.5f;
        (verts, tris) = Mesh(circle);
        // At half fill only 20 rim vertices remain, and the 19 triangles join neighbouring rim
        // vertices without closing the fan.
        Assert.Equal((21, 19 * 3), (verts.Count, tris.Count));

        var round = Ui("Round", null, 200, 100, 0, 0, typeof(RoundRectangleImage)).GetComponent<RoundRectangleImage>();
        round.sprite = sprite;
        round.roundRectangleRadius = 10;
        (verts, tris) = Mesh(round);
        Assert.Equal((45, 44 * 3), (verts.Count, tris.Count));
        // The rect less four corners, each rounded by a fan of ten slices.
        Assert.Equal(200 * 100 - 4 * (100 - 5 * 100 * Mathf.Sin(Mathf.PI / 20)), Area(tris), 1);
        // The rim starts on the right edge 10 below the top (50 − 10 = 40), so its UV y is
        // (40+50)/100 = 0.9 and its UV x is 1.
        Assert.Equal(new Vector3(100, 40), verts[1].position);
        Assert.Equal(new Vector2(1f, 0.9f), Uv(verts[1]));

        var chart = Ui("Chart", null, 200, 80, 0, 0, typeof(BrokenLineImage)).GetComponent<BrokenLineImage>();
        chart.sprite = sprite;
        chart.width = 100;
        chart.height = 40;
        // The design space is 100×40 and the rect is 200×80, so every point is scaled by two in
        // both directions.
        chart.allPoints.AddRange(new[] { new Vector2(0, 0), new Vector2(0, 20), new Vector2(50, 40), new Vector2(100, 20), new Vector2(100, 0) });
        (verts, tris) = Mesh(chart);
        Assert.Equal((6, 4 * 3), (verts.Count, tris.Count));
        // Two trapezoids under the line (1500 each in the design space), drawn at twice its size.
        Assert.Equal(3000 * 4, Area(tris), 1);
        // Design point (0, 20) doubled becomes (0, 40); with the rect centred on its pivot that
        // gives a UV x of (0+100)/200 = 0.5 and a UV y of (40+40)/80 = 1, the top edge.
        Assert.Equal(new Vector3(0, 40), verts[2].position);
        Assert.Equal(new Vector2(0.5f, 1f), Uv(verts[2]));
    }

    [Fact]
    public void TextNonBreakingSpace_TurnsEachSpaceTheTextGetsIntoANoBreakSpace()
    {
        StartScreen();
        var text = Ui("Label", null, 100, 40, 0, 0, typeof(Text), typeof(TextNonBreakingSpace)).GetComponent<Text>();
        // Only the assignment happens here; the component changes the text on its own, and each of
        // the three spaces becomes U+00A0.
        text.text = "tap the red star";
        Assert.Equal("tap\u00A0the\u00A0red\u00A0star", text.text);
    }

    [Fact]
    public void MaskSize_CoversTheCanvas_AndOnAndroidMovesUpWithItsChildrenKeptInPlace()
    {
        StartScreen();
        // These static values and the platform are shared with other tests, so the platform is set
        // back in the finally block.
        EternalGameObject.canvasWidth = 1080;
        EternalGameObject.canvasHeight = 1920;
        Application.platform = RuntimePlatform.Android;
        try
        {
            var mask = Ui("Mask", null, 10, 10);
            // Both objects stay inactive until their children and MaskSize are in place, and the
            // component only sees them once they are activated.
            mask.gameObject.SetActive(false);
            Ui("Hole", mask, 10, 10, 5, 100);
            mask.gameObject.AddComponent<MaskSize>();
            var background = Ui("Background", null, 10, 10);
            background.gameObject.SetActive(false);
            Ui("Art", background, 10, 10, 5, 100);
            background.gameObject.AddComponent<MaskSize>().isBackGround = true;
            mask.gameObject.SetActive(true);
            background.gameObject.SetActive(true);
            // The mask spans the canvas width and 1.5 times its 1920 height.
            Assert.Equal(new Vector2(1080, 2880), mask.sizeDelta);
            // The mask moves up by 36 while its child moves from 100 down to 64 (100 − 36), which
            // leaves the hole where it was on screen.
            Assert.Equal((new Vector3(0, 36), new Vector3(5, 64)), (mask.localPosition, mask.GetChild(0).localPosition));
            // A background moves the same 36 but keeps its child's local 100, so the art moves up
            // with it.
            Assert.Equal((new Vector3(0, 36), new Vector3(5, 100)), (background.localPosition, background.GetChild(0).localPosition));
        }
        finally { Application.platform = RuntimePlatform.LinuxPlayer; }
    }

    /// <summary>A scroll view (with a background Image to be hit) whose content is top-left aligned.</summary>
    static T Scroll<T>(string name, Transform parent, float w, float h, float cw, float ch, bool vertical) where T : ScrollRect
    {
        // The Image gives the view a graphic for the pointer raycast to hit, so drags reach the
        // ScrollRect.
        var view = Ui(name, parent, w, h, 0, 0, typeof(Image));
        var content = Ui("Content", view, cw, ch, 0, 0, typeof(ContentSizeFitter));
        // With the content's anchors and pivot at the top-left and its position at zero, the view
        // starts on the content's first row or column.
        content.anchorMin = content.anchorMax = content.pivot = new Vector2(0, 1);
        content.anchoredPosition = Vector2.zero;
        var scroll = view.gameObject.AddComponent<T>();
        scroll.content = content;
        scroll.vertical = vertical;
        // Exactly one axis scrolls, so a drag across that axis moves nothing inside this view.
        scroll.horizontal = !vertical;
        return scroll;
    }

    /// <summary>A drag from an object's centre by (dx, dy) screen pixels, then frames for the content to settle. The drag
    /// begins after the first of its five moves, so a scroll's content follows four fifths of it.</summary>
    static void Drag(Component from, float dx, float dy)
    {
        var to = Ui("To", null, 0, 0);
        to.position = from.transform.position + new Vector3(dx, dy);
        PointerInput.Drag(from.gameObject, to.gameObject);
        // The target object only marks the drag's end point and is removed before the frames run.
        UnityEngine.Object.Destroy(to.gameObject);
        // One second lets elastic movement, inertia or snapping settle before the test reads
        // positions.
        Engine.RunSeconds(1);
    }

    [Fact]
    public void ScrollRectPaged_PullPastTheEndAsksForTheNextPageOnce_UntilThePageHasLoaded()
    {
        StartScreen();
        var list = Scroll<ScrollRectPaged>("List", null, 400, 400, 400, 1000, true);
        var pulls = new List<bool>();
        int pages = 0;
        // The pull callback records only changes of state, so repeated reports of the same value
        // leave a single entry.
        list.SetActions(() => pages++, pulled => { if (pulls.Count == 0 || pulls[^1] != pulled) pulls.Add(pulled); });
        // Zero is the bottom of the 1000-high content, so any further upward drag pulls past its
        // end.
        list.verticalNormalizedPosition = 0;
        Engine.Frame();

        Drag(list, 0, 100);
        Assert.Equal(0, pages);
        // Pulling 80 past the end (four fifths of 100) only reports false and asks for no page.
        Assert.Equal(new[] { false }, pulls);
        Drag(list, 0, 400);
        Assert.Equal(1, pages);
        // A pull of 320 asks for a page once and reports true, then false after the release.
        Assert.Equal(new[] { false, true, false }, pulls);
        Drag(list, 0, 400);
        // While a page is loading, further pulls ask for nothing until PageLoadComplete is called.
        Assert.Equal(1, pages);
        list.PageLoadComplete();
        Drag(list, 0, 400);
        Assert.Equal(2, pages);
    }

    [Fact]
    public void CombinedChildScrollRect_KeepsDragsAlongItsAxis_AndPassesTheOthersToItsParent()
    {
        StartGameScene();
        var page = Scroll<ScrollRect>("Page", null, 400, 400, 400, 1000, true);
        var row = Scroll<CombinedChildScrollRect>("Row", page.content, 400, 100, 1000, 100, false);
        // The content's pivot is its top-left, so (200, −200) puts the 400-wide row in the middle
        // of the 400×400 view.
        row.transform.localPosition = new Vector3(200, -200);
        row.parentScroll = page;
        // With inertia off, both contents stop where the drag leaves them, so the assertions can
        // compare exact values.
        row.inertia = page.inertia = false;

        Drag(row, 0, 200);
        // A vertical drag of 200 moves the page by 160 and leaves the row, which only scrolls
        // horizontally, at 0.
        Assert.Equal((0f, 160f), (row.content.anchoredPosition.x, page.content.anchoredPosition.y));
        Drag(row, -300, 0);
        // A horizontal drag of −300 moves the row by −240 while the page stays at 160.
        Assert.Equal((-240f, 160f), (row.content.anchoredPosition.x, page.content.anchoredPosition.y));
    }

    [Fact]
    public void CombinedPanelScrollRect_CentresThePanelItIsDraggedTo_AndPassesCrossDragsToItsParent()
    {
        StartGameScene();
        var page = Scroll<ScrollRect>("Page", null, 400, 400, 400, 1000, true);
        page.inertia = false;
        var panels = Scroll<CombinedPanelScrollRect>("Panels", page.content, 400, 200, 1200, 200, false);
        panels.transform.localPosition = new Vector3(200, -200);
        panels.parentScroll = page;
        panels.inertia = false;
        // The panel centres sit at 200, 600 and 1000 inside the 1200-wide content, one view-width
        // apart.
        for (int i = 0; i < 3; i++) Ui("Panel" + i, panels.content, 400, 200, 200 + 400 * i, -100);

        Drag(panels, -300, 0);
        // The drag moves the content by −240, and it then settles at −400, which centres the
        // second panel in the view.
        Assert.Equal((-400f, 0f), (panels.content.anchoredPosition.x, page.content.anchoredPosition.y));
        Drag(panels, 0, 200);
        // The vertical drag goes to the page (4/5 of 200 = 160) and the panels keep their centred
        // −400.
        Assert.Equal((-400f, 160f), (panels.content.anchoredPosition.x, page.content.anchoredPosition.y));
    }

    [Fact]
    public void TabGroup_ATappedTabTurnsTheOtherOff()
    {
        StartScreen();
        var group = Ui("Tabs", null, 400, 100).gameObject.AddComponent<TabGroup>();
        var tabs = new[] { -100f, 100f }.Select(x =>
        {
            // Each tab needs an Image so that the click's raycast hits it.
            var tab = Ui("Tab", group.transform, 100, 100, x, 0, typeof(Image)).gameObject.AddComponent<Tab>();
            tab.group = group;
            return tab;
        }).ToArray();
        tabs[0].isOn = true;
        Assert.True(PointerInput.Click(tabs[1].gameObject));
        Assert.Equal((false, true), (tabs[0].isOn, tabs[1].isOn));
        // The group reports exactly one active toggle after the switch.
        Assert.Same(tabs[1], group.ActiveToggles().Single());
    }

    static Rect InCanvas(RectTransform rt)
    {
        var c = new Vector3[4];
        // Unity returns the corners in the order bottom-left, top-left, top-right, bottom-right,
        // so c[0] to c[2] spans the rect.
        rt.GetWorldCorners(c);
        // Subtracting the canvas position gives rects relative to the canvas centre, the space
        // used by the expected values below.
        return new Rect(c[0] - canvas.position, c[2] - c[0]);
    }

    [Fact]
    public void ForceTeaching_MasksAllButTheTarget_AndATapOnItRunsTheCallbackOnce_WhichMayShowTheNextStep()
    {
        StartScreen();
        var force = Ui("Force", null, 1920, 1080);
        force.gameObject.SetActive(false);
        var teaching = force.gameObject.AddComponent<ForceTeaching>();
        // Top and bottom masks hang from the screen's edges, left and right ones grow from its sides.
        var pivots = new[] { new Vector2(0.5f, 1), new Vector2(0, 0.5f), new Vector2(0.5f, 0), new Vector2(1, 0.5f) };
        teaching.masks = pivots.Select((p, i) =>
        {
            // Top and bottom masks start at the screen's top edge (540) or bottom edge (−540);
            // side masks start at height 0.
            var m = Ui("Mask" + i, force, 1920, 100, 0, (p.y - 0.5f) * 1080, typeof(Image));
            m.pivot = p;
            return (Transform)m;
        }).ToArray();
        teaching.Option = Ui("Option", force, 10, 10, 0, 0, typeof(Image));
        // The target spans x 200 to 400 and y 50 to 150, which are the edges the four masks must
        // meet.
        var target = Ui("Target", null, 200, 100, 300, 100);
        int calls = 0;
        // The force panel is activated by ShowOption itself, so the test leaves it inactive up to
        // this call.
        teaching.ShowOption(target.gameObject, () => calls++);

        Assert.True(force.gameObject.activeSelf);
        Assert.Equal(InCanvas(target), InCanvas((RectTransform)teaching.Option));
        var masks = teaching.masks.Select(m => InCanvas((RectTransform)m)).ToArray();
        // The top mask runs from the target's top (150) up to the screen edge (540), and the
        // bottom mask from −540 up to its bottom (50).
        Assert.Equal((150f, 540f), (masks[0].yMin, masks[0].yMax));
        // The left mask covers from the screen's left edge up to the target's left side, and only
        // the target's height.
        Assert.Equal((-960f, 200f, 50f, 150f), (masks[1].xMin, masks[1].xMax, masks[1].yMin, masks[1].yMax));
        Assert.Equal((-540f, 50f), (masks[2].yMin, masks[2].yMax));
        Assert.Equal((400f, 960f, 50f, 150f), (masks[3].xMin, masks[3].xMax, masks[3].yMin, masks[3].yMax));

        Assert.True(PointerInput.Click(teaching.Option.gameObject));
        Assert.Equal((1, false), (calls, force.gameObject.activeSelf));
        // Shows a step by position and size without a callback; tapping it only hides the panel,
        // so the count stays at 1.
        teaching.ShowOption(new Vector3(100, 100), new Vector3(-200, 0));
        Assert.True(PointerInput.Click(teaching.Option.gameObject));
        Assert.Equal((1, false), (calls, force.gameObject.activeSelf));

        teaching.ShowOption(target.gameObject, () => teaching.ShowOption(new Vector3(100, 100), new Vector3(-200, 0), () => calls++));
        Assert.True(PointerInput.Click(teaching.Option.gameObject));
        // The callback's own ShowOption leaves the panel active after the tap, so a chained step
        // stays on screen.
        Assert.Equal((1, true), (calls, force.gameObject.activeSelf));
        Assert.True(PointerInput.Click(teaching.Option.gameObject));
        Assert.Equal((2, false), (calls, force.gameObject.activeSelf));
    }

    [Fact]
    public void TalkTeaching_ShowsTheBubbleWithOrWithoutMask_AndATapHidesItAndRunsTheCallbackOnce_WhichMayShowTheNextTalk()
    {
        StartScreen();
        var talk = Ui("Talk", null, 1920, 1080, 0, 0);
        talk.gameObject.SetActive(false);
        var teaching = talk.gameObject.AddComponent<TalkTeaching>();
        teaching.maskLayer = Ui("Mask", talk, 1920, 1080, 0, 0, typeof(Image)).gameObject;
        teaching.talkNode = Ui("Bubble", talk, 400, 200, 0, 0, typeof(Image)).gameObject;
        teaching.talkContent = Ui("Content", teaching.talkNode.transform, 400, 200, 0, 0, typeof(Text)).GetComponent<Text>();
        int calls = 0;
        // Passing true shows the full-screen mask layer, and the tap that closes the talk lands on
        // that layer.
        teaching.ShowTalk("talk1", true, () => calls++);
        Assert.True(teaching.maskLayer.activeSelf);
        Assert.True(PointerInput.Click(teaching.maskLayer));
        Assert.Equal((1, false), (calls, talk.gameObject.activeSelf));

        // With no arguments, no mask is shown and no callback runs; the bubble itself takes the
        // tap.
        teaching.ShowTalk("talk2");
        Assert.Equal((true, false), (talk.gameObject.activeSelf, teaching.maskLayer.activeSelf));
        Assert.True(PointerInput.Click(teaching.talkNode));
        Assert.Equal((1, false), (calls, talk.gameObject.activeSelf));

        teaching.ShowTalk("talk3", false, () => teaching.ShowTalk("talk4", false, () => calls++));
        Assert.True(PointerInput.Click(teaching.talkNode));
        // The chained callback shows talk4, so the panel stays visible until the second tap runs
        // the final callback.
        Assert.Equal((1, true), (calls, talk.gameObject.activeSelf));
        Assert.True(PointerInput.Click(teaching.talkNode));
        Assert.Equal((2, false), (calls, talk.gameObject.activeSelf));
    }

    static CommonAnimation PressAnim(string name, Transform parent)
    {
        var ca = new GameObject(name).AddComponent<CommonAnimation>();
        ca.transform.SetParent(parent, false);
        // With playOnEnable off, the animation plays only when FingerTeaching starts it, not when
        // the finger is activated.
        ca.playOnEnable = false;
        ca.scale = true;
        // A press scales from full size down to 0.8.
        ca.scaleList.AddRange(new[] { Vector3.one, Vector3.one * 0.8f });
        return ca;
    }

    [Fact]
    public void FingerTeaching_ClicksAsOftenAsAsked_OrDragsAlongThePath_ThenRunsTheCallback()
    {
        StartScreen();
        var finger = new GameObject("Finger");
        finger.SetActive(false);
        var teaching = finger.AddComponent<FingerTeaching>();
        teaching.fingerMoveAnim = finger.AddComponent<CommonAnimation>();
        teaching.fingerMoveAnim.playOnEnable = false;
        teaching.fingerMoveAnim.point = teaching.fingerMoveAnim.worldSpace = true;
        teaching.fingerMoveAnim.pointTime = 0.5f;
        teaching.fingerState = new GameObject("State");
        teaching.fingerState.transform.SetParent(finger.transform, false);
        var down = PressAnim("Down", teaching.fingerState.transform);
        PressAnim("Up", teaching.fingerState.transform);
        finger.SetActive(true);
        int presses = 0, calls = 0;
        down.scaleEndAction = () => presses++;

        // A count of zero runs the callback at once, without any animation.
        teaching.PlayClick(0, () => calls++);
        Assert.Equal(1, calls);
        teaching.PlayClick(new Vector3(100, 200), 2, () => calls++);
        // A press is a 0.3 s press down and a 0.3 s lift.
        Engine.RunSeconds(1);
        Assert.Equal(1, calls);
        Engine.RunSeconds(0.5f);
        Assert.Equal((2, new Vector3(100, 200)), (calls, finger.transform.position));

        teaching.PlayDrag(new Vector3(0, 0), new Vector3(300, 0), 1, () => calls++);
        // The drag is not finished at 0.6 s; by 1.4 s the callback has run and the finger is at
        // the path's end.
        Engine.RunSeconds(0.6f);
        Assert.Equal(2, calls);
        Engine.RunSeconds(0.8f);
        Assert.Equal((3, new Vector3(300, 0)), (calls, finger.transform.position));
    }

    [Fact]
    public void Game1Star_EachStarTwinklesForItsOwnTimeBetweenOneAndAHalfAndTwoSeconds()
    {
        StartScreen();
        var times = Enumerable.Range(0, 3).Select(i =>
        {
            var star = Ui("Star" + i, null, 20, 20, 0, 0, typeof(Image), typeof(CommonAnimationNew));
            // playTime starts at 1 so the test can tell that Game1Star has replaced it.
            star.GetComponent<CommonAnimationNew>().alphaAnimationList.Add(new AlphaAnimation { alphaList = { 1, 0, 1 }, playTime = 1 });
            star.gameObject.AddComponent<Game1Star>();
            return star.GetComponent<CommonAnimationNew>().alphaAnimationList[0].playTime;
        }).ToArray();
        Assert.All(times, t => Assert.InRange(t, 1.5f, 2f));
        // Three distinct values show that each star draws its own time.
        Assert.Equal(3, times.Distinct().Count());
    }

    [Fact]
    public void Game6SnowFlake_EachInitDropsOneNewFlakeASecondLater_HighAboveTheScreen()
    {
        StartScreen();
        var snow = new GameObject("Snow").AddComponent<Game6SnowFlake>();
        snow.SnowGame = Ui("Flake", null, 20, 20, 0, 0, typeof(Image)).gameObject;
        // The template stays inactive, and only the flakes made from it under SnowParent are
        // activated.
        snow.SnowGame.SetActive(false);
        snow.SnowParent = Ui("Sky", null, 1920, 1080);
        snow.Init();
        Engine.RunSeconds(0.9f);
        // Init drops nothing at once; after 0.9 s the sky is still empty, and after 1.1 s one
        // flake has been added.
        Assert.Equal(0, snow.SnowParent.childCount);
        Engine.RunSeconds(0.2f);
        var flake = snow.SnowParent.GetChild(0);
        Assert.True(flake.gameObject.activeSelf);
        Assert.InRange(flake.localScale.x, 0.3f, 1f);
        // The scale is uniform, between 0.3 and 1.
        Assert.Equal(flake.localScale.x, flake.localScale.y);
        Assert.Equal(50, flake.position.x);
        Assert.InRange(flake.position.y, 1500f, 1900f);
        snow.Init();
        Engine.RunSeconds(1.1f);
        // Each Init schedules exactly one flake, so a second Init brings the count to two.
        Assert.Equal(2, snow.SnowParent.childCount);
    }
}
