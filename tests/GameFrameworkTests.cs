/*
 * Checks the shared mini-game framework in the scene that MiniGame.Start brings up. It covers how
 * NodeManager opens and caches nodes, the Timer component, TipManager tips, AudioManager clips,
 * game 7's number-tile drags, UIUtils delayed actions, pointer and drag listeners, and the two
 * animation components. Most tests start a game and then advance the player loop with
 * Engine.Frame, RunSeconds or RunUntil, so every timing below is simulated time. Pointer input
 * goes through PointerInput against objects under Canvas, which is why Box parents what it makes
 * there.
 */
using System.Collections.Generic;
using TipManagement;
using TornefenNode;
using TornefenTimer;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>The mini-game framework parts game 1 runs on, in the scene App's loader brings up.</summary>
public class GameFrameworkTests
{
    /// <summary>
    /// Makes a UI box under Canvas at horizontal offset x. The Image gives pointer input something
    /// to land on. Different offsets, such as -600 and 600 in the listener test, keep two boxes
    /// apart so that a drag ends over the intended one.
    /// </summary>
    static GameObject Box(string name, float x)
    {
        var go = new GameObject(name, typeof(RectTransform), typeof(Image));
        // With false as the second argument the world position is not kept, so the localPosition
        // set next is measured from Canvas.
        go.transform.SetParent(Engine.FindPath("Canvas").transform, false);
        go.transform.localPosition = new Vector3(x, 0);
        return go;
    }

    [Fact]
    public void Nodes_TheOpenOneIsGiven_AFloatOneGoesOnClose_ACachedOneIsKept()
    {
        // Starting game 1 opens SingleGameRootNode. Asking OpenFloatNode for that type while it is
        // open returns the same instance instead of making a second one.
        var game = MiniGame.Start(1, 1);
        var open = NodeManager.GetNode<SingleGameRootNode>();
        Assert.Same(open, NodeManager.OpenFloatNode<SingleGameRootNode>("UIResources/Node"));
        Assert.Equal("Canvas", open.transform.parent.name);
        // Passing null to ExitGame closes the root node. GetNode already returns null before any
        // frame runs.
        game.App.Loader.ExitGame(null, null);
        Assert.Null(NodeManager.GetNode<SingleGameRootNode>());
        // The frame lets the closed node be destroyed. After it, RestGame must not bring a root
        // node back, because no game is loaded.
        Engine.Frame();
        game.App.Loader.RestGame();                                                // no game to start again
        Assert.Empty(Object.FindObjectsOfType<SingleGameRootNode>());
        // The picker is opened with the same arguments both times. Reopening it after CloseNode
        // and a frame hands back the same instance, so this node is kept on close rather than
        // rebuilt.
        var picker = NodeManager.OpenNode<GameLevelSelectNode>(true, false, true, "UIResources/Node");
        NodeManager.CloseNode<GameLevelSelectNode>();
        Engine.Frame();
        Assert.Same(picker, NodeManager.OpenNode<GameLevelSelectNode>(true, false, true, "UIResources/Node"));
        Assert.Null(NodeManager.OpenFloatNode<Node>("UIResources/Node"));          // no such prefab
    }

    [Fact]
    public void Timer_CountsUp_OrDownToItsEndAction()
    {
        // Only the player loop is needed here, so no game is started.
        Engine.Start();
        var up = new GameObject("Up").AddComponent<Timer>();
        // The timer counts up from zero for one second, then PauseTime freezes currentTime. The
        // next second adds nothing, leaving 1 to three decimals.
        up.StartTime(-1);
        Engine.RunSeconds(1);
        up.PauseTime();
        Engine.RunSeconds(1);
        Assert.Equal(1f, up.currentTime, 3);

        var down = new GameObject("Down").AddComponent<Timer>();
        // ResetTimer runs before allLength is set, yet currentTime reads 2 at the check below. So
        // the countdown's start reflects allLength as set afterwards.
        down.isCountdown = true;
        down.ResetTimer(false, 0);
        down.allLength = 2;
        int ends = 0;
        down.endAction = () => ends++;
        Assert.Equal(2f, down.currentTime);
        down.StartTime(-1);
        // Worked numbers: 2 - 1.5 leaves 0.5. The value is rounded to three places to absorb
        // frame-step error, and endAction has not run yet.
        Engine.RunSeconds(1.5f);
        Assert.Equal((0.5f, 0), ((float)System.Math.Round(down.currentTime, 3), ends));
        // One more second would reach -0.5, but currentTime stops at exactly 0 and endAction runs
        // once.
        Engine.RunSeconds(1);
        Assert.Equal((0f, 1), (down.currentTime, ends));
    }

    [Fact]
    public void Tips_AGameWithNoBundleTellsSo_ASimpleOneClosesAfterItsTime_AnAlertWaitsForATap()
    {
        // Game 99 has no bundle. Starting it puts the failure text on screen, quoted in the
        // DumpScreen output.
        MiniGame.Start(99, 1);
        Assert.Contains("\"资源丢失，游戏加载失败！\"", Engine.DumpScreen());
        // The test waits past a second before opening its own SimpleTip with the same text and a
        // 1-second life.
        Engine.RunSeconds(1.1f);
        int closed = 0;
        TipManager.Instance.OpenTip(TipType.SimpleTip, "资源丢失，游戏加载失败！", 1, () => closed++);
        Assert.Contains("\"资源丢失，游戏加载失败！\"", Engine.DumpScreen());
        // After 1.1 s the SimpleTip has closed itself: its callback ran once and the text is gone
        // from the screen.
        Engine.RunSeconds(1.1f);
        Assert.Equal(1, closed);
        Assert.DoesNotContain("资源丢失", Engine.DumpScreen());

        // An AlertTip with time 0 does not close by itself. Five seconds later the count is still
        // 1; only a click on Canvas/AlertTip runs its callback.
        TipManager.Instance.OpenTip(TipType.AlertTip, "MapData Error!!", 0, () => closed++);
        Engine.RunSeconds(5);
        Assert.Equal(1, closed);
        Assert.True(PointerInput.Click(Engine.FindPath("Canvas/AlertTip")));
        Assert.Equal(2, closed);
    }

    [Fact]
    public void Audio_ClipsByName_FromTheSharedOrANamedBundle()
    {
        MiniGame.Start(1, 1);
        // The fully qualified AudioManager is a separate type from the unqualified one used below.
        // Its S instance is where the game's background music is read back.
        var player = Com.Mimedor.Unity.Audio.AudioManager.S;
        Assert.Equal("Game1Bgm", player.Bgm?.name);                                  // the game's audio table names it
        // A null bundle takes the clip from the shared bundle, and true makes the returned source
        // loop.
        var loop = AudioManager.Instance.PlayTempSound("GameRight", null, true);
        Assert.Equal(("GameRight", true), (loop.clip.name, loop.loop));
        // Clearing temp audio destroys the looping source. After a frame the Unity object compares
        // as false.
        AudioManager.Instance.ClearAllTempAudio();
        Engine.Frame();
        Assert.False(loop);
        AudioManager.Instance.StopMusic();
        Assert.False(player.IsBgmPlaying());
        // Naming the bundle explicitly lets PlayMusic start the music again after one frame.
        AudioManager.Instance.PlayMusic("Game1Bgm", "Audio/Common");
        Engine.Frame();
        Assert.True(player.IsBgmPlaying());
        Assert.Null(AudioManager.Instance.PlayTempSound("Game7_1", "Prefab/GameTeaching/Game7"));   // no such bundle
    }

    [Fact]
    public void NumberTiles_ThatMayNotMove_DropNothing_WithOrWithoutAClone()
    {
        var game = MiniGame.Start(7, 1);
        var node = (Game7Node)MiniGame.Game;
        // Waits up to 3 s for the panel to be both playing and started, so the drags below hit a
        // live board.
        Assert.True(Engine.RunUntil(() => node.gamePnl.IsPlay && node.gamePnl.isStart, 3));
        // Picks the first cell that is not innate, meaning one the player fills. Its tile is child
        // answerNum - 1 of numsTf; for answer 3 that is child 2.
        var cell = node.gamePnl.items.Find(c => !c.isInnate);
        var tile = node.numsTf.GetChild(cell.answerNum - 1).GetComponent<ItemNode>();
        tile.IsCanMove = false;
        // A tile with IsCanMove false must neither fill the cell nor log anything to game.Errors.
        PointerInput.Drag(tile.gameObject, cell.FixedImg.gameObject);              // no clone made yet
        Assert.Empty(game.Errors);
        tile.IsCanMove = true;
        // Once movable, the same drag fills the cell with the tile's number.
        PointerInput.Drag(tile.gameObject, cell.FixedImg.gameObject);
        Assert.Equal(cell.answerNum, cell.inputNum);
        // Dragging the filled cell back to numsTf empties it and leaves behind the clone from that
        // drag.
        PointerInput.Drag(cell.gameObject, node.numsTf.gameObject);                 // and out again
        tile.IsCanMove = false;
        PointerInput.Drag(tile.gameObject, cell.FixedImg.gameObject);              // the clone kept from that drag
        // Even with a clone now present, the locked tile drops nothing, so the cell stays at 0.
        Assert.Equal(0, cell.inputNum);
    }

    [Fact]
    public void DelayedActions_RunAfterTheirTime_AndStopWithTheSceneObject()
    {
        MiniGame.Start(1, 1);
        int runs = 0;
        UIUtils.DelayExecuteAction(0.5f, () => runs++);
        // A null action must not throw when its 0.5 s comes up.
        UIUtils.DelayExecuteAction(0.5f, null);
        // At 0.4 s neither delay has elapsed. At 0.6 s the counting one has run once.
        Engine.RunSeconds(0.4f);
        Assert.Equal(0, runs);
        Engine.RunSeconds(0.2f);
        Assert.Equal(1, runs);
        // The routine returned by DelayExecuteAction is stopped on EternalGameObject.Instance
        // before its time, so its increment never happens and runs stays 1.
        EternalGameObject.Instance.StopCoroutine(UIUtils.DelayExecuteAction(0.5f, () => runs++));
        Engine.RunSeconds(1);
        Assert.Equal(1, runs);
    }

    [Fact]
    public void Listeners_GetPointerEvents_AndDrags()
    {
        MiniGame.Start(1, 1);
        var log = new List<string>();
        var target = Box("Target", -600);
        // Get() gives the box its pointer listener. Each callback appends to the same log.
        var listener = target.Get();
        listener.onEnter = go => log.Add("enter");
        listener.onDown = go => log.Add("down");
        listener.onUp = go => log.Add("up");
        listener.onClick = go => log.Add("click " + go.name);
        // A click delivers enter, down, up and then click, in that order, and passes the clicked
        // object to onClick.
        Assert.True(PointerInput.Click(target));
        Assert.Equal(new[] { "enter", "down", "up", "click Target" }, log);

        log.Clear();
        var piece = UGUIEventListenerContainDrag.Get(Box("Piece", 600));
        piece.onDragStart = (go, e) => log.Add("start " + go.name);
        // onDrag fires on every move. Logging only the first keeps the expected list independent
        // of how many frames the drag takes.
        piece.onDrag = (go, e) => { if (!log.Contains("drag")) log.Add("drag"); };
        piece.onDragEnd = (go, e) => log.Add("end over " + e.pointerCurrentRaycast.gameObject.name);
        // Mid-drag the pointer enters Target, whose listener still writes to the log, before the
        // drag ends. The end event's raycast reports Target.
        Assert.True(PointerInput.Drag(piece.gameObject, target));
        Assert.Equal(new[] { "start Piece", "drag", "enter", "end over Target" }, log);
    }

    [Fact]
    public void Animations_EndEachPart_ThenAll_AndAHidingOnePlaysEachTimeItIsShown()
    {
        Engine.Start();
        var go = new GameObject("Anim");
        var ca = go.AddComponent<CommonAnimation>();
        ca.point = true;
        ca.pointTime = 0.5f;
        // The point path (0.5 s) and the scale path (1 s) run side by side. At 0.6 s only the
        // point part has ended, and the position sits at the last point, (10, 0).
        ca.pointList.AddRange(new[] { Vector3.zero, new Vector3(10, 0) });
        ca.scale = true;
        ca.scaleTime = 1f;
        ca.scaleList.AddRange(new[] { Vector3.one, Vector3.one * 2 });
        var ends = new List<string>();
        ca.pointEndAction = () => ends.Add("point");
        ca.scaleEndAction = () => ends.Add("scale");
        ca.lastEndAction = () => ends.Add("last");
        ca.Play();
        Engine.RunSeconds(0.6f);
        Assert.Equal(new[] { "point" }, ends);
        Assert.Equal(new Vector3(10, 0), go.transform.localPosition);
        // By 1.1 s the scale part ends too, and lastEndAction runs after both, giving point,
        // scale, last.
        Engine.RunSeconds(0.5f);
        Assert.Equal(new[] { "point", "scale", "last" }, ends);
        Assert.Equal(Vector3.one * 2, go.transform.localScale);
        // With isFoward false, Play runs both lists backwards, ending at their first entries after
        // 1.1 s.
        ca.isFoward = false;
        ca.Play();
        Engine.RunSeconds(1.1f);
        Assert.Equal((Vector3.zero, Vector3.one), (go.transform.localPosition, go.transform.localScale));

        var flash = new GameObject("Flash");
        // Flash starts inactive so that activating it starts the animation. With hideOnEnd, the
        // 0.3 s scale deactivates it at the end, and each later activation plays it again,
        // counting 1 then 2.
        flash.SetActive(false);
        var fa = flash.AddComponent<CommonAnimationNew>();
        fa.hideOnEnd = true;
        fa.scaleAnimationList.Add(new ScaleAnimation { scaleList = { Vector3.zero, Vector3.one }, playTime = 0.3f });
        int shown = 0;
        fa.lastEndAction = () => shown++;
        flash.SetActive(true);
        Engine.RunSeconds(0.4f);
        Assert.Equal((1, false), (shown, flash.activeSelf));
        flash.SetActive(true);
        Engine.RunSeconds(0.4f);
        Assert.Equal(2, shown);
    }
}
