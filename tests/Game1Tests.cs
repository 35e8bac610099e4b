/*
 * Starts a mini game from App as a course would, and records what reaches the caller's settle,
 * back and load callbacks, along with any error logged meanwhile. MiniGame.Start seeds the engine,
 * opens the app, loads the game and waits for the load callback. The static Game, Model and Tiles
 * members read the manager's current state on every call. Game1Tests uses this to tap game 1 tiles
 * by kind and check scores, rounds and the settle JSON. It also covers the back button, the back
 * key, RestGame, ExitGame, a second load and star counts.
 */
using System;
using System.IO;
using System.Linq;
using IMonkeyCourseWare;
using LitJson;
using LorviVio;
using TornefenNode;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>A mini game started from App as a course does, with what reaches the caller's callbacks.</summary>
class MiniGame
{
    /// <summary>
    /// An opaque token passed to LoadLorviVio; the tests check that the settle, back and exit
    /// callbacks hand back this same instance.
    /// </summary>
    public readonly object State = new object();
    public App App;
    public string Settle;
    public object SettleState, BackState;
    /// <summary>
    /// Backs counts back callbacks and Loads counts load callbacks; Start waits for Loads to reach
    /// 1.
    /// </summary>
    public int Backs, Loads;
    /// <summary>
    /// Holds exception and error log texts from the moment Start subscribes; AssertSettled requires
    /// it to be empty.
    /// </summary>
    public readonly System.Collections.Generic.List<string> Errors = new System.Collections.Generic.List<string>();

    public static MiniGame Start(int gameId, int level, int seed = 1)
    {
        // The seed goes to the engine, so a test can pick a seed to get a particular deal, as the
        // game 6 and 7 tests do.
        Engine.Start(seed);
        // EditorAdapter names the bundle root relative to the project folder, the working folder of the editor.
        Directory.SetCurrentDirectory(Engine.ProjectRoot);
        var game = new MiniGame { App = Host.StartApp() };
        // The handler captures this instance, so each MiniGame collects the errors logged after
        // its own Start.
        Application.logMessageReceived += (text, stack, type) => { if (type == LogType.Exception || type == LogType.Error) game.Errors.Add(text); };
        game.Load(gameId, level);
        // Up to 5 s for the load callback, then half a second so the board can appear before the
        // first tap.
        Assert.True(Engine.RunUntil(() => game.Loads == 1, 5));
        Engine.RunSeconds(0.5f);
        return game;
    }

    /// <summary>
    /// The settle callback stores the JSON and its state, back bumps Backs and stores its state,
    /// and load bumps Loads; State goes in as the caller's state.
    /// </summary>
    public void Load(int gameId, int level) =>
        App.LoadLorviVio(gameId, level, (json, s) => { Settle = json; SettleState = s; }, s => { Backs++; BackState = s; }, s => Loads++, State);

    /// <summary>Checks the settle JSON that reached the caller, with the caller's state, and that nothing logged an
    /// error; gives its timer.</summary>
    public double AssertSettled(int gameId, int level, int right, int wrong, int maxLevel, int stars)
    {
        var json = JsonMapper.ToObject(Settle);
        // Comparing one tuple reports all six fields in a single failure message.
        Assert.Equal((gameId, level, right, wrong, maxLevel, stars), ((int)json["gameId"], (int)json["gameLevel"],
            (int)json["rightcount"], (int)json["wrongcount"], (int)json["maxLevel"], (int)json["starcount"]));
        Assert.Same(State, SettleState);
        Assert.Empty(Errors);
        return (double)json["timer"];
    }

    /// <summary>
    /// Read afresh on each call, so it follows the game that RestGame or a second Load puts up.
    /// </summary>
    public static SingleGameBase Game => SingleGameManager.Instance.currentGame;
    public static GameModelBase Model => Game.gameModel;
    /// <summary>
    /// FindObjectsOfType searches the whole scene in no set order, so Tap takes whichever tile of
    /// the kind it meets first.
    /// </summary>
    public static Game1Item[] Tiles => UnityEngine.Object.FindObjectsOfType<Game1Item>();

    /// <summary>Taps the first tile of a kind, then lets its animations and the next board play out.</summary>
    public static void Tap(Game1ItemType type, float wait = 2f)
    {
        // The default wait of 2 s after each tap is what the level 1 timer range counts on.
        Assert.True(PointerInput.Click(Tiles.First(t => t.ItemType == type).gameObject));
        Engine.RunSeconds(wait);
    }
}

public class Game1Tests
{
    [Fact]
    public void Level1FromApp_TapsScore_RoundsFollowTheTables_SettleReachesTheCaller()
    {
        var game = MiniGame.Start(1, 1);
        Assert.Equal(9, MiniGame.Tiles.Length);                  // round 1: 5 tiles padded to a 3x3 grid
        MiniGame.Tap(Game1ItemType.Placeholder);                  // a placeholder does nothing
        MiniGame.Tap(Game1ItemType.NonAnswer);                    // costs 5, the score stays at 0
        Assert.Equal((0, 1), (MiniGame.Model.currentScore, MiniGame.Model.allWrongCount));
        MiniGame.Tap(Game1ItemType.Answer);
        Assert.Equal(10, MiniGame.Model.currentScore);
        Assert.Equal(0, MiniGame.Model.currentRoundIndex);
        MiniGame.Tap(Game1ItemType.Answer);                       // round 1 wants 2
        Assert.Equal(1, MiniGame.Model.currentRoundIndex);
        Assert.Equal(9, MiniGame.Tiles.Count(t => t.ItemType != Game1ItemType.Placeholder));
        Assert.Null(game.Settle);
        MiniGame.Tap(Game1ItemType.Answer);                       // round 2 wants 1: the level is done

        double timer = game.AssertSettled(1, 1, 3, 1, 2, 3);
        Assert.InRange(timer, 8, 10);                             // five taps, 2 s apart
        // The timer comes rounded to two decimals, so rounding it again leaves it unchanged.
        Assert.Equal(Math.Round(timer, 2), timer);
        // Once the level has settled, the menu button no longer responds.
        Assert.False(Engine.FindPath("Canvas/SingleGameRootNode/GameCommonPnl/BtnMenu").GetComponent<UnityEngine.UI.Button>().interactable);
    }

    [Fact]
    public void Level2Countdown_EndsByTime_WithTheBonusForErrorsLeft()
    {
        var game = MiniGame.Start(1, 2);
        Assert.True(Engine.FindPath("Canvas/SingleGameRootNode/GameCommonPnl/CountdownTimer").activeSelf);
        MiniGame.Tap(Game1ItemType.Answer);
        MiniGame.Tap(Game1ItemType.Answer);                       // with failure on, rights never end the round
        Assert.Null(game.Settle);
        // 17 s of idle time runs past the end of the level's countdown, which ends the level by
        // time.
        Engine.RunSeconds(17);

        var json = JsonMapper.ToObject(game.Settle);
        Assert.Equal(0.0, (double)json["timer"]);
        Assert.Equal(2, (int)json["rightcount"]);
        Assert.Equal(30, MiniGame.Model.currentScore);            // 20 + (2 errors left) x 5
        // 30 gives 2 stars by score, the same boundary that StarCounts checks.
        Assert.Equal(2, (int)json["starcount"]);
    }

    [Fact]
    public void Level2_MoreWrongsThanAllowed_EndTheGame_WithTheTimeLeft()
    {
        var game = MiniGame.Start(1, 2);
        MiniGame.Tap(Game1ItemType.NonAnswer);                    // each wrong rebuilds the board (IsRefresh)
        MiniGame.Tap(Game1ItemType.NonAnswer);
        Assert.Null(game.Settle);
        MiniGame.Tap(Game1ItemType.NonAnswer);                    // ErrorTimes is 2

        var json = JsonMapper.ToObject(game.Settle);
        Assert.Equal(3, (int)json["wrongcount"]);
        Assert.InRange((double)json["timer"], 12, 16);
        Assert.Equal(1, (int)json["starcount"]);
    }

    [Fact]
    public void BackButtonAndKey_RestGame_ExitGame_AndAnotherLoadInTheSceneAlreadyUp()
    {
        var game = MiniGame.Start(1, 1);
        // The menu button sends the back callback with the caller's state.
        PointerInput.Click(Engine.FindPath("Canvas/SingleGameRootNode/GameCommonPnl/BtnMenu"));
        Assert.Equal(1, game.Backs);
        Assert.Same(game.State, game.BackState);
        Input.PressKey(KeyCode.Escape);                            // the device's back key
        Engine.Frame();
        Assert.Equal(2, game.Backs);

        MiniGame.Tap(Game1ItemType.Answer);
        var first = MiniGame.Game;
        game.App.Loader.RestGame();
        Engine.RunSeconds(0.5f);
        // Unity's bool conversion is false for a destroyed object, so RestGame replaced the game
        // object rather than resetting it.
        Assert.False(first);
        Assert.Equal(0, MiniGame.Model.currentScore);

        object exited = null;
        game.App.Loader.ExitGame(game.State, s => exited = s);
        Assert.Same(game.State, exited);
        Assert.Null(NodeManager.GetNode<SingleGameRootNode>());
        Assert.False(Com.Mimedor.Unity.Audio.AudioManager.S.IsBgmPlaying());

        // Loading again uses the scene already up: Loads reaches 2 with no engine frame run in
        // between.
        game.Load(1, 2);
        Assert.Equal(2, game.Loads);
        Assert.Equal(2, MiniGame.Game.gameLevel);
    }

    [Fact]
    public void ASecondGameInit_OnTheNodeAlreadyUp_DealsTheNewLevelsBoard()
    {
        MiniGame.Start(1, 1);
        // GameInit is called directly on the node already up, with level 2.
        MiniGame.Game.GameInit(1, 2);
        Engine.Frame();
        Assert.Equal(4, MiniGame.Tiles.Length);                   // level 2's round: 4 tiles in a 2x2 grid
    }

    [Fact]
    public void StarCounts_ByTimeAndErrors_OrByScoreWithFailureOn()
    {
        var game = MiniGame.Start(1, 1);
        var g = MiniGame.Game;
        // At level 1 these cases show 20 with nothing else giving 3 stars and 40 giving 2; a 2 in
        // the third argument costs one star, and 70 gives 1.
        Assert.Equal(new[] { 3, 2, 1, 2, 1 }, new[] { g.GetStarCount(20, 0, 0), g.GetStarCount(40, 0, 0), g.GetStarCount(40, 0, 2), g.GetStarCount(20, 0, 2), g.GetStarCount(70, 0, 0) });

        game.Load(1, 2);
        g = MiniGame.Game;
        // Select is lazy, so each score is set only when ToArray runs, just before its own read;
        // 50, 30 and 29 give 3, 2 and 1, so 30 is the lowest score for 2 stars.
        var counts = new[] { 50, 30, 29 }.Select(score => { g.gameModel.currentScore = score; return g.GetStarCount(0); });
        Assert.Equal(new[] { 3, 2, 1 }, counts.ToArray());
    }
}
