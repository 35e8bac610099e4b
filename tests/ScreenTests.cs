/*
 * Drives the mini games' screens by tapping paths under Canvas. It covers the start page and its
 * level picker built from a game's level table, the settle panel's buttons, the in-game menu and
 * the start countdown. Each test first starts game 1 through MiniGame.Start. The taps go through
 * TeachingTests.Tap, which also advances simulated time by its wait, 1 s unless given.
 */
using TornefenNode;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>The mini games' screens: the start page and its level picker, the settle panel, the menu and the
/// countdown.</summary>
public class ScreenTests
{
    /// <summary>
    /// Reads the Text component at a Canvas path.
    /// </summary>
    static string Text(string path) => Engine.FindPath(path).GetComponent<Text>().text;

    [Fact]
    public void StartPage_GameButton_OpensThePicker_ALevelButtonStartsThatLevelAboveIt()
    {
        MiniGame.Start(1, 1);                                      // the scene's StartPage is under the game
        // A wait of 0 shows that the picker is filled within the tap itself.
        TeachingTests.Tap("Canvas/StartPage/BtnGame1", 0);
        // The picker shows game 1's name, type and icon texture.
        Assert.Equal(("独一无二", "观察"), (Text("Canvas/GameLevelSelectNode/Name"), Text("Canvas/GameLevelSelectNode/Type")));
        Assert.Equal("Game1Icon", Engine.FindPath("Canvas/GameLevelSelectNode/Icon").GetComponent<RawImage>().texture.name);
        var levels = Engine.FindPath("Canvas/GameLevelSelectNode/Levels").transform;
        Assert.Equal(2, levels.childCount);                        // a button per row of Game1_1Config
        Assert.Equal("2", levels.GetChild(1).GetComponentInChildren<Text>().text);
        // The default one-second wait lets level 2 start. Its root node's maxLevel is 2, matching
        // the two level buttons.
        TeachingTests.Tap("Canvas/GameLevelSelectNode/Levels/2");
        Assert.Equal((1, 2, 2), (MiniGame.Game.gameId, MiniGame.Game.gameLevel, NodeManager.GetNode<SingleGameRootNode>().maxLevel));
        Assert.True(TeachingTests.Shown("Canvas/SingleGameRootNode/GameCommonPnl/CountdownTimer"));
        // The game's root node is placed right after the picker among Canvas's children, so it
        // draws above it.
        Assert.Equal(levels.parent.GetSiblingIndex() + 1, NodeManager.GetNode<SingleGameRootNode>().transform.GetSiblingIndex());
        // Tapping another game's button refills the same Levels container with only that game's
        // three rows and nothing left from game 1.
        TeachingTests.Tap("Canvas/StartPage/BtnGame22");
        Assert.Equal(3, levels.childCount);                        // game 22's levels only
    }

    [Fact]
    public void Settle_ShowsTimeAndStars_NextPlaysTheFollowingLevel_ReplayTheSame_NoNextAfterTheLast()
    {
        MiniGame.Start(1, 1);
        // A rate of 0.6 lights the first two of three stars, and the time shows as 12.5s. The
        // second call below, with 1, lights all three.
        GameSettleNode.OpenSettle(1, 1, 12.5f, 0.6f, 2);
        const string S = "Canvas/GameSettleNode/";
        Assert.Equal("12.5s", Text(S + "Time"));
        Assert.Equal(new[] { true, true, false }, new[] { TeachingTests.Shown(S + "Stars/Star1/On"), TeachingTests.Shown(S + "Stars/Star2/On"), TeachingTests.Shown(S + "Stars/Star3/On") });
        // Next closes the settle panel and starts level 2 of game 1.
        TeachingTests.Tap(S + "BtnNext");
        Assert.Null(NodeManager.GetNode<GameSettleNode>());
        Assert.Equal(2, MiniGame.Game.gameLevel);

        GameSettleNode.OpenSettle(1, 2, 20, 1, 2);
        Assert.True(TeachingTests.Shown(S + "Stars/Star3/On"));
        // Level 2 is the last of 2, so BtnNext takes no click.
        Assert.False(PointerInput.Click(Engine.FindPath(S + "BtnNext")));   // the last level has no next
        var played = MiniGame.Game;
        // Reset destroys the game that was played, which then compares as false, and starts a new
        // one at the same level 2.
        TeachingTests.Tap(S + "BtnReset");
        Assert.False(played);
        Assert.Equal(2, MiniGame.Game.gameLevel);
    }

    [Fact]
    public void Menu_ResetStartsTheLevelAgain_ExitClosesTheGameAndTellsTheHost()
    {
        MiniGame.Start(1, 1);
        // Scoring an answer first shows that Reset gives a new game whose score is back to 0 and
        // closes the menu.
        MiniGame.Tap(Game1ItemType.Answer);
        var played = MiniGame.Game;
        NodeManager.OpenNode<GameMenuNode>(true, false, true, "UIResources/Node");
        TeachingTests.Tap("Canvas/GameMenuNode/BtnReset");
        Assert.False(played);
        Assert.Equal(0, MiniGame.Model.currentScore);
        Assert.Null(NodeManager.GetNode<GameMenuNode>());

        int exits = 0;
        // Exit calls the host's GameExitCallBack once and closes both the root node and the menu.
        LorviVioManager.Instance.GameExitCallBack = () => exits++;
        NodeManager.OpenNode<GameMenuNode>(true, false, true, "UIResources/Node");
        TeachingTests.Tap("Canvas/GameMenuNode/BtnExitGame");
        Assert.Equal(1, exits);
        Assert.Null(NodeManager.GetNode<SingleGameRootNode>());
        Assert.Null(NodeManager.GetNode<GameMenuNode>());
    }

    [Fact]
    public void CountDown_Shows3_2_1_ThenClosesAndRunsItsAction_EachTimeItOpens()
    {
        MiniGame.Start(1, 1);
        // The countdown runs twice to show that each opening starts afresh and runs its own
        // action.
        for (int run = 1; run <= 2; run++)
        {
            int ran = 0;
            GameStartCountDownNode.OpenCountDown(() => ran++);
            var shown = new System.Collections.Generic.List<string>();
            for (int s = 0; s < 3; s++)
            {
                // Sampling at 0.5, 1.5 and 2.5 s catches each number in the middle of its second.
                Engine.RunSeconds(0.5f);
                shown.Add(Text("Canvas/GameStartCountDownNode/Content/Number"));
                Engine.RunSeconds(0.5f);
            }
            Assert.Equal(new[] { "3", "2", "1" }, shown);
            Assert.Equal(0, ran);
            // At 3.5 s the action has run once and the node is closed.
            Engine.RunSeconds(0.5f);
            Assert.Equal(1, ran);
            Assert.Null(NodeManager.GetNode<GameStartCountDownNode>());
        }
    }
}
