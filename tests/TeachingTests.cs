/*
 * Plays the tutorial levels of games 2, 6 and 11, started from App at the level TeachLevel reads
 * from each game's table. It also drives GameTeachingNode and GameTeachWrongTips. Steps advance by
 * taps and simulated time, and settling is checked through the game's Settle and AssertSettled.
 * Shown and Tap are shared helpers that ScreenTests also uses.
 */
using System.IO;
using LitJson;
using TornefenNode;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>Tutorials: a game's tutorial level (the row of its level table with Teach 1) started from App, and the
/// tutorials GameTeachingNode opens.</summary>
public class TeachingTests
{
    /// <summary>The level whose row in the game's level table has Teach 1.</summary>
    internal static int TeachLevel(int gameId)
    {
        // Reads the game's level table, a JSON array, from the package's iOS StreamingAssets.
        // Comparing through ToString accepts Teach and Level whether they are stored as strings or
        // numbers. The first row with Teach 1 wins, and 0 comes back if no row has it.
        var rows = JsonMapper.ToObject(File.ReadAllText(Path.Combine(Engine.ProjectRoot,
            $"Packages/com.rensavel.lorvivio/StreamingAssets/AssetBundle/iOS/Game/SingleGame/SingleGame{gameId}/Game{gameId}_1Config.json")));
        for (int i = 0; i < rows.Count; i++)
            if (rows[i]["Teach"].ToString() == "1") return int.Parse(rows[i]["Level"].ToString());
        return 0;
    }

    /// <summary>
    /// activeInHierarchy is false when the object or any of its parents is inactive.
    /// </summary>
    internal static bool Shown(string path) => Engine.FindPath(path).activeInHierarchy;

    internal static void Tap(string path, float wait = 1f)
    {
        // The click must be accepted before the wait runs.
        Assert.True(PointerInput.Click(Engine.FindPath(path)));
        Engine.RunSeconds(wait);
    }

    [Fact]
    public void Game2TutorialLevel_FromApp_NarrationSteps_LeftIsWrong_RightFliesTheItemAndSettles()
    {
        var game = MiniGame.Start(2, TeachLevel(2));
        const string T = "Canvas/SingleGameRootNode/gamePnl/Game2Teaching/";
        // On a tutorial level the common panel stays hidden.
        Assert.False(Shown("Canvas/SingleGameRootNode/GameCommonPnl"));
        Engine.RunSeconds(1);                                      // steps 1 and 2 only speak, then move on
        Assert.True(Shown(T + "Step3/Finger"));
        // Only 0.1 s passes, so the wrong mark is caught before its shake ends.
        Tap(T + "Step3/BtnLeft", 0.1f);
        Assert.True(Shown(T + "Step3/WrongImg"));
        Engine.RunSeconds(0.5f);                                   // hidden when its shake ends
        Assert.False(Shown(T + "Step3/WrongImg"));
        // A wrong answer does not settle the level.
        Assert.Null(game.Settle);
        Tap(T + "Step3/BtnRight");
        // After the default one-second wait the item has flown onto RightGroup's position.
        Assert.Equal(Engine.FindPath(T + "Step3/RightGroup").transform.position, Engine.FindPath(T + "Step3/Item").transform.position);
        game.AssertSettled(2, 1, 0, 0, int.MaxValue, 3);
    }

    [Fact]
    public void Game6TutorialLevel_FromApp_EachTappedNumberEndsItsStep_TheSecondSettles()
    {
        var game = MiniGame.Start(6, TeachLevel(6));
        const string T = "Canvas/SingleGameRootNode/gamePnl/Game6Teaching/";
        Engine.RunSeconds(1);
        Assert.True(Shown(T + "Step3/Item"));
        Tap(T + "Step3/Item", 0.5f);                               // the sum pops up, then the next step
        Assert.False(Shown(T + "Step3"));
        Assert.True(Shown(T + "Step4/Finger"));
        Assert.Null(game.Settle);
        // The second number shows its sum, and no Step5 follows; that tap settles the level.
        Tap(T + "Step4/Item", 0.5f);
        Assert.True(Shown(T + "Step4/Item/Sum"));
        Assert.False(Shown(T + "Step5"));
        game.AssertSettled(6, 1, 0, 0, int.MaxValue, 3);
    }

    [Fact]
    public void Game11TutorialLevel_FromApp_NumbersInOrder_ThenAgainRestarts_AndSkipSettles()
    {
        var game = MiniGame.Start(11, TeachLevel(11));
        const string T = "Canvas/SingleGameRootNode/gamePnl/Game11Teaching/";
        Engine.RunSeconds(1);
        Tap(T + "Map/Item3", 0.1f);                                // not yet: its wrong mark shows for a moment
        Assert.True(Shown(T + "Map/Item3/Wrong"));
        Engine.RunSeconds(0.5f);
        Assert.False(Shown(T + "Map/Item3/Wrong"));
        // After the wrong tap the tutorial shows Step2. Tapping 1 and 2 then leads to Step4, and
        // tapping 3 leads to End.
        Assert.True(Shown(T + "Step2"));
        Tap(T + "Map/Item1");
        Tap(T + "Map/Item2");
        Assert.True(Shown(T + "Step4"));
        Tap(T + "Map/Item3");
        Assert.True(Shown(T + "End"));
        Assert.Null(game.Settle);

        // The tutorial object is kept so that the check after BtnAgain can show it was destroyed
        // and replaced.
        var first = Engine.FindPath(T.TrimEnd('/'));
        Tap(T + "End/BtnAgain", 0.1f);                            // the level again: a new tutorial from step 1
        Assert.False(first);
        Assert.True(Shown(T + "Step1"));
        Assert.False(Shown(T + "End"));
        // Skip settles game 11 without changing SingleGameManager's gameId.
        Tap(T + "BtnSkip");
        Assert.Equal(11, SingleGameManager.Instance.gameId);
        game.AssertSettled(11, 1, 0, 0, int.MaxValue, 3);
    }

    [Fact]
    public void Game11TutorialLevel_ADelayStartedForAStep_EndsWhenTheStepIsDone()
    {
        MiniGame.Start(11, TeachLevel(11));
        const string T = "Canvas/SingleGameRootNode/gamePnl/Game11Teaching/";
        Engine.RunSeconds(1);
        bool fired = false;
        // Starts a 2-second delay on the BaseTeaching component. Finishing the step with Item1
        // before the delay ends cancels it, so fired stays false.
        Engine.FindPath(T.TrimEnd('/')).GetComponent<BaseTeaching>().Execute(2, () => fired = true);   // as a step's Execute
        Tap(T + "Map/Item1");                                      // the step is done before the delay ends
        Assert.False(Shown(T + "Step2"));
        Engine.RunSeconds(2);
        Assert.False(fired);
    }

    [Fact]
    public void TeachingNode_OpenStepThroughTheChain_LastStepCloses_OpenAgainStartsOver_SkipCloses()
    {
        MiniGame.Start(1, 1);
        const string T = "Canvas/GameTeachingNode/Holder/Game1Teaching/";
        // A frame passes before the first step's parts are active.
        GameTeachingNode.OpenGameTeaching(1);
        Engine.Frame();
        Assert.True(Shown(T + "Steps/Step1/Tips"));
        Assert.False(Shown(T + "Steps/Step2"));
        // Tapping a step hides it and shows the next. Tapping the last step closes the node and
        // clears the static gameTeachingNode.
        Tap(T + "Steps/Step1/Tap", 0.1f);
        Assert.False(Shown(T + "Steps/Step1"));
        Assert.True(Shown(T + "Steps/Step2"));
        Tap(T + "Steps/Step2/Tap", 0.1f);
        Assert.Null(NodeManager.GetNode<GameTeachingNode>());
        Assert.Null(GameTeachingNode.gameTeachingNode);

        // Opening again starts at Step1.
        GameTeachingNode.OpenGameTeaching(1);
        Engine.Frame();
        Assert.True(Shown(T + "Steps/Step1/Tap"));
        Tap(T + "BtnSkip", 0.1f);
        Assert.Null(NodeManager.GetNode<GameTeachingNode>());
    }

    [Fact]
    public void TeachingNode_OverAPlayingGame_StaysOpenOnSkip()
    {
        MiniGame.Start(1, 1);
        // With true as the second argument, Skip leaves the node open.
        GameTeachingNode.OpenGameTeaching(1, true);
        Engine.Frame();
        Tap("Canvas/GameTeachingNode/Holder/Game1Teaching/BtnSkip", 0.1f);
        Assert.NotNull(NodeManager.GetNode<GameTeachingNode>());
    }

    [Fact]
    public void WrongTips_SizeToTheirText_TapsWaitForTheOpening_ThenATapClosesAndCallsBack()
    {
        MiniGame.Start(1, 1);
        GameTeachingNode.OpenGameTeaching(1);
        var tips = Engine.FindPath("Canvas/GameTeachingNode/Holder/Game1Teaching/WrongTips").GetComponent<GameTeachWrongTips>();
        int closed = 0;
        // The frame is sized at 20 per glyph: four glyphs give 80 by 20.
        tips.Show(() => closed++, "再试一次");
        Assert.Equal(new Vector2(80, 20), tips.farme.GetComponent<RectTransform>().sizeDelta);   // 4 glyphs of 20
        Engine.Frame();
        // A click while the tips are still opening is ignored, so they remain shown. The next
        // click closes them and runs the callback once.
        PointerInput.Click(tips.gameObject);                       // still opening
        Engine.RunSeconds(1);
        Assert.True(tips.gameObject.activeSelf);
        PointerInput.Click(tips.gameObject);
        Engine.RunSeconds(1);
        Assert.False(tips.gameObject.activeSelf);
        Assert.Equal(1, closed);
    }
}
