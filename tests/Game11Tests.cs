/*
 * Drives game 11 through MiniGame.Start and taps its tiles by the number they hold. Each test
 * starts a level, waits until the map reports IsPlay, then taps through PointerInput and advances
 * one engine frame after each tap. Grid reads the tiles from the map's children again on every
 * access, so a new round's table is seen without keeping old references. The tests then check the
 * shared model's counts, each tile's right and wrong markers, and the settle JSON that reached the
 * caller.
 */
using System.Linq;
using LitJson;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>Game 11 (Schulte table) started from App: tap the numbers in ascending order.</summary>
public class Game11Tests
{
    /// <summary>
    /// Casts the shared current game, so it is only valid after Start has loaded game 11.
    /// </summary>
    static Game11Node Node => (Game11Node)MiniGame.Game;

    /// <summary>This round's tiles, in grid order.</summary>
    static Game11Item[] Grid => Node.map.mapCa.GetComponentsInChildren<Game11Item>();

    /// <summary>
    /// Single throws if no tile or more than one tile holds the number, so every lookup also checks
    /// that numbers are unique in the table.
    /// </summary>
    static Game11Item Tile(int number) => Grid.Single(t => t.itemNum == number);

    static MiniGame Start(int level)
    {
        var game = MiniGame.Start(11, level);
        // Waits at most 3 s for the map to open play; every tap after this relies on it.
        Assert.True(Engine.RunUntil(() => Node.map.IsPlay, 3));
        return game;
    }

    static void Tap(int number)
    {
        Assert.True(PointerInput.Click(Tile(number).gameObject));
        // One frame lets the click's handlers set the markers before the test reads them.
        Engine.Frame();
    }

    [Fact]
    public void Level1FromApp_InOrderTicks_AWrongTapCountsAndShowsTheCross_TheLastEndsTheRound_Settle()
    {
        var game = Start(1);
        var numbers = Grid.Select(t => t.itemNum).ToArray();
        Assert.Equal(new[] { 1, 2, 3, 4 }, numbers.OrderBy(n => n));
        Assert.NotEqual(new[] { 1, 2, 3, 4 }, numbers);          // shuffled

        Tap(3);
        Assert.Equal(1, MiniGame.Model.allWrongCount);
        Assert.True(Tile(3).wrong.activeSelf);
        Tap(3);                                                    // not counted again while the cross shows
        Assert.Equal(1, MiniGame.Model.allWrongCount);
        Tap(1);
        Tap(2);
        // Only the latest correct tap keeps its tick: once 2 is tapped, 1's right marker is off.
        Assert.Equal(new[] { 2 }, Grid.Where(t => t.right.activeSelf).Select(t => t.itemNum));
        // One second lets the cross on 3 clear, so the next tap on 3 is taken as a normal tap.
        Engine.RunSeconds(1);
        Assert.False(Tile(3).wrong.activeSelf);
        Tap(3);
        Assert.Null(game.Settle);
        Tap(4);
        Assert.True(Node.map.LightOpen.activeSelf);

        Assert.True(Engine.RunUntil(() => game.Settle != null, 5));
        // Game 11, level 1, 1 right, 1 wrong, max level 4, 3 stars.
        game.AssertSettled(11, 1, 1, 1, 4, 3);
    }

    [Fact]
    public void Level2_TheSecondRoundIsItsOwnTable_AndEndsToo()
    {
        var game = Start(2);
        for (int n = 1; n <= 4; n++) Tap(n);
        Assert.True(Engine.RunUntil(() => MiniGame.Model.currentRoundIndex == 1 && Node.map.IsPlay, 5));
        // Round two's nine numbers run 2, 5, 8 up to 26 in steps of 3.
        Assert.Equal(Enumerable.Range(0, 9).Select(i => 2 + 3 * i), Grid.Select(t => t.itemNum).OrderBy(n => n));
        Assert.False(Node.map.LightOpen.activeSelf);
        for (int i = 0; i < 9; i++) Tap(2 + 3 * i);

        Assert.True(Engine.RunUntil(() => game.Settle != null, 5));
        Assert.Equal(2, (int)JsonMapper.ToObject(game.Settle)["rightcount"]);
    }

    [Fact]
    public void Level3WithFailureOn_WrongTapsDoNotEndIt_SettleAddsTheTimeAndErrorsLeft()
    {
        var game = Start(3);
        Tap(5);
        Tap(8);
        Tap(11);                                                   // past ErrorTimes 2: only the right count ends a round here
        Assert.Equal(3, MiniGame.Model.allWrongCount);
        Engine.RunSeconds(1);
        for (int i = 0; i < 9; i++) Tap(2 + 3 * i);

        Assert.True(Engine.RunUntil(() => game.Settle != null, 5));
        double left = (double)JsonMapper.ToObject(game.Settle)["timer"];
        Assert.InRange(left, 10, 19);                             // the countdown's time left
        Assert.Equal(10 + (int)left, MiniGame.Model.currentScore); // no errors left to add
        Assert.Equal(2, (int)JsonMapper.ToObject(game.Settle)["starcount"]);
    }
}
